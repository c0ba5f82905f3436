namespace Repositorio.Entidades
{
    public enum enumExportacaoDocumentoForma
    {
        Automatico = 0
    }
}
