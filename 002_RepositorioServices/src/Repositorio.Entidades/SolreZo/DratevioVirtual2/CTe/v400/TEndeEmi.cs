/*
 * Maps the issuer address: street, number, complement, district, municipality, postal code and UF,
 * with no country fields, unlike TEndereco.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Endereço do emitente (tipo TEndeEmi).
    /// </summary>
    public class TEndeEmi
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string cMun { get; set; }
        public string xMun { get; set; }
        public string CEP { get; set; }
        /// <summary>
        /// Typed TUF_sem_EX, not the TUf used by TEndereco.
        /// </summary>
        public TUF_sem_EX UF { get; set; }
    }
}
