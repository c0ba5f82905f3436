/*
 * Reply of Fusion.ConfirmarUtilizacaoCarga, holding only the erro flag and mensagem text.
 */
namespace Services.WS.Fusion
{
    public class RetornoWSConfirmarUtilizacaoCarga
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
