namespace Repositorio.Util
{
    public enum enuPreExportArqCompSituacao
    {
        Aceito = 0
    }
}
