namespace Repositorio.Entidades.BrabeVio.MULTICTE
{
    public class Envelope
    {
        public string Body { get; set; }
    }
}
