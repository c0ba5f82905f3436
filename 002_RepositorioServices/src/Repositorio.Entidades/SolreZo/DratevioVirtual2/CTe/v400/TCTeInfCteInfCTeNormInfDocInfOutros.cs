/*
 * Holds one other originating document: its type, description, number, issue date and value as
 * strings, plus an Items list of untyped objects.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Outros documentos originários (infOutros).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfDocInfOutros
    {
        public TCTeInfCteInfCTeNormInfDocInfOutrosTpDoc tpDoc { get; set; }
        public string descOutros { get; set; }
        public string nDoc { get; set; }
        public string dEmi { get; set; }
        /// <summary>
        /// Kept as text, so no number parsing or formatting happens here.
        /// </summary>
        public string vDocFisc { get; set; }
        public List<object> Items { get; set; }
    }
}
