namespace Repositorio.Util
{
    public enum enuTipoArmazenamento
    {
        BancoDados = 0,
        Banco = 1
    }
}
