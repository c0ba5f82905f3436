/*
 * Maps one infQ measure: a unit code, the tpMed label and the qCarga quantity.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Quantidade da carga (infQ).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfCargaInfQ
    {
        /// <summary>
        /// Defaults to Item00 when unset.
        /// </summary>
        public TCTeInfCteInfCTeNormInfCargaInfQCUnid cUnid { get; set; }
        public string tpMed { get; set; }
        public string qCarga { get; set; }
    }
}
