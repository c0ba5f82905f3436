/*
 * Logs request and response XML per grupo, empresa and filial. dtinc is the fourth key part.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldistribuicaodfe_retorno
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        public int tipodocumento { get; set; }
        public string nsuconsulta { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretorno { get; set; }
        /// <summary>
        /// Because dtinc is in the key, rows for the same filial differ only by timestamp, and two
        /// rows with an identical dtinc collide.
        /// </summary>
        [Key, Column(Order = 3)]
        public DateTime dtinc { get; set; }
    }
}
