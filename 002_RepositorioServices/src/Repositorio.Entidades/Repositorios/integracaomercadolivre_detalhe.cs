using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomercadolivre_detalhe
    {
        [Key]
        public string idintegmerclivre { get; set; }
        [NotMapped]
        public object id { get; set; }
        public long idshipment { get; set; }
        public string trackingnumber { get; set; }
        public decimal peso { get; set; }
        public string status { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime dtalt { get; set; }
    }
}
