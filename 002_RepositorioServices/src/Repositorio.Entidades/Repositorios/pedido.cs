using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pedido
    {
        [Key]
        public string num_pedido { get; set; }
        public string remetente { get; set; }
        public string destinatario { get; set; }
        public string dt_entrega { get; set; }
        public string acao { get; set; }
        public long fl_proc_id { get; set; }
        [NotMapped]
        public object itens { get; set; }
        public string dt_hr_coleta { get; set; }
        [NotMapped]
        public List<object> faturamento { get; set; }
    }
}
