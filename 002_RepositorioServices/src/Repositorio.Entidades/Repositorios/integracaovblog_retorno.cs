/*
 * Logs each query by tipoconsulta and nsuconsulta, with the XML sent and received and an inclusion
 * date; the database assigns id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaovblog_retorno
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public int tipoconsulta { get; set; }
        public string nsuconsulta { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretorno { get; set; }
        public DateTime dtinc { get; set; }
    }
}
