namespace Repositorio.Entidades
{
    public enum enuTabelasArquivoDigital
    {
        ediautomatico_log = 0
    }
}
