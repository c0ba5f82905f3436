namespace Repositorio.Services.WS.Pamcard
{
    public class fieldTO
    {
        public string key { get; set; }
        public object value { get; set; }
    }
}
