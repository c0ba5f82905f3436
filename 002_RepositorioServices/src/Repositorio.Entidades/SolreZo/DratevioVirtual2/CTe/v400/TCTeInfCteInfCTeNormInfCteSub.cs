namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfCteSub
    {
        public string chCte { get; set; }
        public string indAlteraToma { get; set; }
        public bool indAlteraTomaSpecified { get; set; }
    }
}
