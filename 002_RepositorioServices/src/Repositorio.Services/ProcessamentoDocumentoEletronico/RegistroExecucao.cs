namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public class RegistroExecucao
    {
        public static string GERENCIAMENTORISCO { get; set; }
        public static string PREGERENCIAMENTORISCO { get; set; }
    }
}
