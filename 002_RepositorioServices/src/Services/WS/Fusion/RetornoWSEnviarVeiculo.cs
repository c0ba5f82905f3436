/*
 * Reply of Fusion.EnviarVeiculo, holding only the erro flag and mensagem text.
 */
namespace Services.WS.Fusion
{
    public class RetornoWSEnviarVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
