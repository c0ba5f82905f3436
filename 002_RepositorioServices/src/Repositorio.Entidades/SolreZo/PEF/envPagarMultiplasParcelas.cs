using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.PEF
{
    public class envPagarMultiplasParcelas
    {
        public List<object> parcelas { get; set; }
    }
}
