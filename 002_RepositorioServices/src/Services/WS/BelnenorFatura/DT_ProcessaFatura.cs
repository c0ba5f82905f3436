/*
 * Wrapper whose only property, dados, holds the payload and starts as null.
 */
namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFatura
    {
        public DT_ProcessaFaturaDados dados { get; set; }
    }
}
