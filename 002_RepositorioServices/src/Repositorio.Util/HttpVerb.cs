namespace Repositorio.Util
{
    public class HttpVerb
    {
        public static HttpVerb POST { get; set; }
        public static HttpVerb GET { get; set; }
    }
}
