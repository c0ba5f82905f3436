/*
 * Reply data holding a success flag and a message text.
 */
namespace Services.WS.REINF
{
    public class RetornoWSDrateVio
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}
