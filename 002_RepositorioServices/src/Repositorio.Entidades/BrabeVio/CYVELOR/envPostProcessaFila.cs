using System.Collections.Generic;

namespace Repositorio.Entidades.BrabeVio.CYVELOR
{
    /// <summary>
    /// POST processar fila da CYVELOR: os fl_proc_id recebidos.
    /// </summary>
    public class envPostProcessaFila
    {
        public List<long> orders { get; set; }
    }
}
