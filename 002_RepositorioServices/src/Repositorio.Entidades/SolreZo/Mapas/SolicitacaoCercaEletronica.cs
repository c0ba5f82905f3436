/*
 * Electronic fence request carrying the list of fence vertices.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoCercaEletronica
    {
        public List<PontoCercaEletronica> pontosCerca { get; set; }
    }
}
