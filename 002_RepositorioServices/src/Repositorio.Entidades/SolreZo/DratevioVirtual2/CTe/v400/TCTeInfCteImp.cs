namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteImp
    {
        public string vTotTrib { get; set; }
        public string infAdFisco { get; set; }
        public TImp ICMS { get; set; }
        public TCTeInfCteImpICMSUFFim ICMSUFFim { get; set; }
    }
}
