/*
 * Reply of Fusion.EnviarEntrega, holding only the erro flag and mensagem text.
 */
namespace Services.WS.Fusion
{
    public class RetornoWSEnviarEntrega
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
