/*
 * Reply of Fusion.EnviarMotorista, holding only the erro flag and mensagem text.
 */
namespace Services.WS.Fusion
{
    public class RetornoWSEnviarMotorista
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
