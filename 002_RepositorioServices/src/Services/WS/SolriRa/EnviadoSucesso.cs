namespace Services.WS.SolriRa
{
    public class EnviadoSucesso
    {
        public static object Sim { get; set; }
    }
}
