namespace Repositorio.Util
{
    public class TipoAssinatura
    {
        public static string EnvelopedSignature { get; set; }
        public static string Modelo4 { get; set; }
    }
}
