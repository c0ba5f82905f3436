using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios.Logs
{
    public class retGetPedidos
    {
        public List<Repositorio.Entidades.Repositorios.pedido> pedidos { get; set; }
    }
}
