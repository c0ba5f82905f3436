namespace Repositorio.Entidades.Enums
{
    /// <summary>
    /// Registro do log da emissão automática: Incluir um erro, Alterar o documento com um aviso (gravados com o tipo de log de mesmo valor).
    /// </summary>
    public enum enuDigEmiAutomaticaTipoOperacaoDocAut
    {
        Incluir = 2,
        Alterar = 3
    }
}
