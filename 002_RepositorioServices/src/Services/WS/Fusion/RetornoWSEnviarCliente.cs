/*
 * Reply of Fusion.EnviarCliente, holding only the erro flag and mensagem text.
 */
namespace Services.WS.Fusion
{
    public class RetornoWSEnviarCliente
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
