/*
 * Reply of ProcessarLoteGNRE: the sucesso flag, a mensagem and an idsessao string.
 */
namespace Services.WS.GNRE
{
    public class RetornoWSDrateVio
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
        public string idsessao { get; set; }
    }
}
