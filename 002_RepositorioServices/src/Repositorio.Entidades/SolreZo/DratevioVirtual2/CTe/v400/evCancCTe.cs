namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Evento de cancelamento do CT-e (evCancCTe).
    /// </summary>
    public class evCancCTe : LeiauteCTe<evCancCTe>
    {
        public string descEvento { get; set; }
        public string nProt { get; set; }
        public string xJust { get; set; }
    }
}
