namespace Repositorio.DAL.Relatorios
{
    public class HttpVerb
    {
        public static string POST { get; set; }
    }
}
