/*
 * Reply of Fusion.BuscarCargas, holding only the erro flag and mensagem text.
 */
namespace Services.WS.Fusion
{
    public class RetornoWSBuscarCargas
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
