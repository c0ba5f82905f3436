/*
 * Request to pay several installments, listed as envParcela keys.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.PEF
{
    public class envPagarMultiplasParcelas
    {
        public List<envParcela> parcelas { get; set; }
    }
}
