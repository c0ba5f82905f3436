namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class multimodalSeg
    {
        public string infSeg { get; set; }
        public string nApol { get; set; }
        public string nAver { get; set; }
    }
}
