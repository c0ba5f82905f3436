/*
 * Result of processing a coleta from imported XML. It holds an error flag, a message and an
 * exception context, plus the number, the action taken and the key of the resulting record, all
 * nullable.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_coleta_processar_importarxml
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
        public long? numero { get; set; }
        public int? acaoexecutada { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
    }
}
