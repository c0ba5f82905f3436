/*
 * Two string properties, number and message, both null until they are assigned.
 */
namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFaturaResponseDados
    {
        public string number { get; set; }
        public string message { get; set; }
    }
}
