namespace Repositorio.Services.AvaImportEdi
{
    public class EdiProgramacao_Log
    {
    }
}
