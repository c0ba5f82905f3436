namespace Repositorio.Entidades.BrabeVio.MULTICTE.MDFe
{
    public class Envelope
    {
        public string Body { get; set; }
    }
}
