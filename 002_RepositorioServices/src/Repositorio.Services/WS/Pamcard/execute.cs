namespace Repositorio.Services.WS.Pamcard
{
    public class execute
    {
        public requestTO arg0 { get; set; }
    }
}
