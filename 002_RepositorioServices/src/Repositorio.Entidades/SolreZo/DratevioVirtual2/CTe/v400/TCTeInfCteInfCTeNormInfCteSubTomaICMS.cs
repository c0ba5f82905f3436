namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfCteSubTomaICMS
    {
        public string ItemElementName { get; set; }
        public TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF Item { get; set; }
    }
}
