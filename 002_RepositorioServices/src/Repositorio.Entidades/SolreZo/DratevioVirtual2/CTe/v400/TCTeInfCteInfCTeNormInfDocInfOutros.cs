namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfDocInfOutros
    {
        public string nDoc { get; set; }
        public string tpDoc { get; set; }
        public string dEmi { get; set; }
        public string vDocFisc { get; set; }
        public string Items { get; set; }
    }
}
