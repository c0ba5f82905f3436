namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class Step
    {
        public string HtmlInstructions { get; set; }
        public string EndLocation { get; set; }
        public int? Distance { get; set; }
        public int? Duration { get; set; }
    }
}
