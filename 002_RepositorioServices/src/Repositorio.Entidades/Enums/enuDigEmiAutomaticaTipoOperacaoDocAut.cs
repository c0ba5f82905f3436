namespace Repositorio.Entidades.Enums
{
    public enum enuDigEmiAutomaticaTipoOperacaoDocAut
    {
        Incluir = 0,
        Alterar = 1
    }
}
