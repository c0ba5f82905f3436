namespace Repositorio.Util
{
    /// <summary>
    /// Situação do e-mail da fila de ocorrências (ocorrencia_filaemail.situacaoemail): 1 = pendente, 2 = entregue à exportação de arquivo, 3 = cancelado pelo sistema.
    /// </summary>
    public enum enuTipoSituacaoEmail
    {
        SistemaExterno = 2,
        CanceladoSistema = 3
    }
}
