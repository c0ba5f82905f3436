/*
 * Row shape for one event: a numeric id, with the order sequence, type and timestamp all kept as
 * strings.
 */
namespace Repositorio.DAL.Impl.AI
{
    public class RetObtemEventos
    {
        public long t15_id { get; set; }
        public string t32_seq_pedido_erp { get; set; }
        public string t15_tipo { get; set; }
        public string t15_dataHora { get; set; }
    }
}
