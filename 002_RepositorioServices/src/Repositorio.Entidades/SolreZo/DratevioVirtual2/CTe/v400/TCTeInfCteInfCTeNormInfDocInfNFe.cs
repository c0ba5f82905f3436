/*
 * Maps infNFe by its access key plus an untyped item list; null members are omitted.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// NF-e (infNFe).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfDocInfNFe
    {
        public string chave { get; set; }
        public List<object> Items { get; set; }
    }
}
