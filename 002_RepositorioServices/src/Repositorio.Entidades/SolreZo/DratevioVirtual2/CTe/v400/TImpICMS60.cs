/*
 * Maps the ICMS60 group: fixed CST 60 plus retained base, retained tax, rate and credit amounts as
 * strings.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// ICMS cobrado por substituição tributária.
    /// </summary>
    public class TImpICMS60
    {
        public TImpICMS60CST CST { get; set; }
        public string vBCSTRet { get; set; }
        public string vICMSSTRet { get; set; }
        public string pICMSSTRet { get; set; }
        public string vCred { get; set; }
    }
}
