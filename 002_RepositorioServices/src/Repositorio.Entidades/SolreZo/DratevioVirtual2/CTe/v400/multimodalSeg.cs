namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Seguro da carga do multimodal (seg).
    /// </summary>
    public class multimodalSeg
    {
        public multimodalSegInfSeg infSeg { get; set; } = new multimodalSegInfSeg();
        public string nApol { get; set; }
        public string nAver { get; set; }
    }
}
