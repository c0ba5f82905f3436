using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios.Logs
{
    /// <summary>
    /// Retorno do GET pedidos da CYVELOR.
    /// </summary>
    public class retGetPedidos
    {
        public List<Repositorio.Entidades.BrabeVio.CYVELOR.pedido> pedidos { get; set; }
    }
}
