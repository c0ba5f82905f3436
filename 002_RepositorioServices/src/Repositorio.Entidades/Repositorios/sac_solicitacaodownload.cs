using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class sac_solicitacaodownload
    {
        [Key]
        public long id { get; set; }
        public DateTime dtexpira { get; set; }
        public int situacao { get; set; }
        [NotMapped]
        public object conteudoarquivodownload { get; set; }
    }
}
