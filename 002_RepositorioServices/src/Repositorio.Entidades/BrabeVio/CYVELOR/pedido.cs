using System.Collections.Generic;

namespace Repositorio.Entidades.BrabeVio.CYVELOR
{
    /// <summary>
    /// Pedido recebido da CYVELOR (GET pedidos).
    /// </summary>
    public class pedido
    {
        public long num_pedido { get; set; }
        public string acao { get; set; }
        public long fl_proc_id { get; set; }
        public string dt_entrega { get; set; }
        public string dt_hr_coleta { get; set; }
        public remetente remetente { get; set; }
        public destinatario destinatario { get; set; }
        public List<object> itens { get; set; }
        public List<faturamento> faturamento { get; set; }
    }

    public class remetente
    {
        public long cnpj { get; set; }
    }

    public class destinatario
    {
        public long cnpj_cpf { get; set; }
    }

    /// <summary>
    /// Nota fiscal do pedido: o xml da NF-e.
    /// </summary>
    public class faturamento
    {
        public string xml { get; set; }
    }
}
