/*
 * Two settable static names for the risk-management and pre-risk-management run registers.
 */
namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public class RegistroExecucao
    {
        public static string GERENCIAMENTORISCO { get; set; } = "GERENCIAMENTORISCO";
        public static string PREGERENCIAMENTORISCO { get; set; } = "PREGERENCIAMENTORISCO";
    }
}
