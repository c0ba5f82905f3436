/*
 * Maps a paper prior document by type, series, subseries, number and issue date.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Documento de transporte anterior em papel (idDocAntPap).
    /// </summary>
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap
    {
        /// <summary>
        /// Always written; an unset value defaults to Item07, i.e. 07.
        /// </summary>
        public TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPapTpDoc tpDoc { get; set; }
        public string serie { get; set; }
        public string subser { get; set; }
        public string nDoc { get; set; }
        public string dEmi { get; set; }
    }
}
