namespace Repositorio.Util
{
    public class RetDoc
    {
        public object Cod { get; set; }
        public string chDoc { get; set; }
        public object Desc { get; set; }
    }
}
