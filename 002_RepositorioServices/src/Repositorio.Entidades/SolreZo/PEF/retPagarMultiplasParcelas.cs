/*
 * Batch payment result: overall error flag and message, plus a list of per-installment retParcela
 * results.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.PEF
{
    public class retPagarMultiplasParcelas
    {
        public List<retParcela> parcelas { get; set; }
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
