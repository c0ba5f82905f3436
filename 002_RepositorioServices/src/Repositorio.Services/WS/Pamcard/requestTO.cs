namespace Repositorio.Services.WS.Pamcard
{
    public class requestTO
    {
        public string context { get; set; }
        public fieldTO[] fields { get; set; }
    }
}
