namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF
    {
        public string ItemElementName { get; set; }
        public int Item { get; set; }
        public string mod { get; set; }
        public int serie { get; set; }
        public string nro { get; set; }
        public decimal valor { get; set; }
        public string dEmi { get; set; }
    }
}
