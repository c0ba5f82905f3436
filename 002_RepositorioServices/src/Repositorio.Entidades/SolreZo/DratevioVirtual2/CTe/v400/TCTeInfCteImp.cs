/*
 * Maps the imp group: the ICMS choice held by TImp, totals and free text, plus the optional
 * ICMSUFFim group.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Impostos (imp).
    /// </summary>
    public class TCTeInfCteImp
    {
        public TImp ICMS { get; set; }
        public string vTotTrib { get; set; }
        public string infAdFisco { get; set; }
        public TCTeInfCteImpICMSUFFim ICMSUFFim { get; set; }
    }
}
