/*
 * One document handled at a trip stop: key, type, series, number, the CNPJs involved, SLA and
 * order data, and its items.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Documento
    {
        public string chave_documento { get; set; }
        public string tipo_documento { get; set; }
        public string serie_documento { get; set; }
        public string numero_documento { get; set; }
        public string cnpj { get; set; }
        public string cnpj_emissor { get; set; }
        public string cnpj_transportador { get; set; }
        /// <summary>
        /// This is the only date typed as DateTime, and null means no SLA date. data_pedido stays
        /// text.
        /// </summary>
        public DateTime? data_sla { get; set; }
        public string dias_uteis { get; set; }
        public string pedido_interno { get; set; }
        public string pedido_cliente { get; set; }
        public string data_pedido { get; set; }
        public List<Item> itens { get; set; }
    }
}
