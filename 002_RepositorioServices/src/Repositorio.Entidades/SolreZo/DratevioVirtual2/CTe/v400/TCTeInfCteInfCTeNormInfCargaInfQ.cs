namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfCargaInfQ
    {
        public string cUnid { get; set; }
        public string tpMed { get; set; }
        public string qCarga { get; set; }
    }
}
