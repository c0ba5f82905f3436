namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfDocInfNF
    {
        public string nRoma { get; set; }
        public string nPed { get; set; }
        public string mod { get; set; }
        public int serie { get; set; }
        public string nDoc { get; set; }
        public string dEmi { get; set; }
        public string vBC { get; set; }
        public string vICMS { get; set; }
        public string vBCST { get; set; }
        public string vST { get; set; }
        public string vProd { get; set; }
        public string vNF { get; set; }
        public string nPeso { get; set; }
        public string nCFOP { get; set; }
        public string Items { get; set; }
    }
}
