/*
 * Multimodal data: the COTM text, a negotiable flag, and cargo insurance.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Modal multimodal (multimodal).
    /// </summary>
    public class multimodal : LeiauteCTe<multimodal>
    {
        public string COTM { get; set; }
        /// <summary>
        /// When left unset, this defaults to Item0, which is written as "0".
        /// </summary>
        public multimodalIndNegociavel indNegociavel { get; set; }
        public multimodalSeg seg { get; set; }
    }
}
