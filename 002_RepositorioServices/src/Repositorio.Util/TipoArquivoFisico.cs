namespace Repositorio.Util
{
    public enum TipoArquivoFisico
    {
        Texto = 0
    }
}
