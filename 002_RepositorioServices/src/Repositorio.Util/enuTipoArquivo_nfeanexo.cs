namespace Repositorio.Util
{
    public enum enuTipoArquivo_nfeanexo
    {
        Externo = 0
    }
}
