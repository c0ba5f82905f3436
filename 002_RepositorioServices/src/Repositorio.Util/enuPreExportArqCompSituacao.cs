namespace Repositorio.Util
{
    /// <summary>
    /// Situação da composição da pré-exportação: 2 = processamento concluído.
    /// </summary>
    public enum enuPreExportArqCompSituacao
    {
        Aceito = 2
    }
}
