/*
 * Route planning request listing the deliveries as PontoRoteirizacaoTrajeto entries.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoRoteirizacaoTrajeto
    {
        public List<PontoRoteirizacaoTrajeto> entregas { get; set; }
    }
}
