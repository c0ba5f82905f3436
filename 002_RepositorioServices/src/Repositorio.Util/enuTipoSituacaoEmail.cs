namespace Repositorio.Util
{
    public enum enuTipoSituacaoEmail
    {
        SistemaExterno = 0,
        CanceladoSistema = 1
    }
}
