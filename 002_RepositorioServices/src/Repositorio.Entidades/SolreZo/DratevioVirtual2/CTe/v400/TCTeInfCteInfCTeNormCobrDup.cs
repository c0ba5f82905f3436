namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormCobrDup
    {
        public string nDup { get; set; }
        public string vDup { get; set; }
        public string dVenc { get; set; }
    }
}
