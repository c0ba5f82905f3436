/*
 * Maps infNF, a paper invoice with its identifiers, totals and weight, all numbers as strings.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Nota fiscal em papel (infNF).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfDocInfNF
    {
        public string nRoma { get; set; }
        public string nPed { get; set; }
        /// <summary>
        /// An enum, so mod is always written, with its default member when unset.
        /// </summary>
        public TModNF mod { get; set; }
        public string serie { get; set; }
        public string nDoc { get; set; }
        public string dEmi { get; set; }
        public string vBC { get; set; }
        public string vICMS { get; set; }
        public string vBCST { get; set; }
        public string vST { get; set; }
        public string vProd { get; set; }
        public string vNF { get; set; }
        public string nCFOP { get; set; }
        public string nPeso { get; set; }
        /// <summary>
        /// Has no element mapping; left null, nothing is written.
        /// </summary>
        public List<object> Items { get; set; }
    }
}
