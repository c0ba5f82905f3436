/*
 * One row per database-generated long id for a num_pedido, with remetente, destinatario and
 * delivery and inclusion dates. Nullable columns from grupo to numero can stay null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaocyvelor
    {
        /// <summary>
        /// With Identity, the database assigns id on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public long num_pedido { get; set; }
        public string remetente { get; set; }
        public string destinatario { get; set; }
        public DateTime dtentrega { get; set; }
        public DateTime dtinc { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public int? numero { get; set; }
    }
}
