/*
 * Wrapper with one property, dados, which is null until a caller sets it.
 */
namespace Services.WS.BelnenorPreFatura
{
    public class DT_EnviaParamPreFatura
    {
        public DT_EnviaParamPreFaturaDados dados { get; set; }
    }
}
