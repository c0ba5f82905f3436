/*
 * Maps the ICMS90 group: fixed CST 90, optional base reduction, base, rate, tax and credit, all
 * amounts as strings.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// ICMS outros.
    /// </summary>
    public class TImpICMS90
    {
        public TImpICMS90CST CST { get; set; }
        public string pRedBC { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string vCred { get; set; }
    }
}
