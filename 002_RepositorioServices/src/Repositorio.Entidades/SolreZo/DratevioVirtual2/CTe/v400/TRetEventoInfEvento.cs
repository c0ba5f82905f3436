namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TRetEventoInfEvento
    {
        public string xEvento { get; set; }
        public string dhRegEvento { get; set; }
        public string nProt { get; set; }
        public string xMotivo { get; set; }
        public string chCTe { get; set; }
        public string cStat { get; set; }
    }
}
