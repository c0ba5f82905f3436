using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomercadolivre_detalhedocumento
    {
        [Key]
        public string idintegmerclivredet { get; set; }
        public string chaveacesso { get; set; }
        public string idintegmerclivre { get; set; }
        public int situacaodownloadxml { get; set; }
        public string tax_type { get; set; }
        public string urldownloadxml { get; set; }
        public DateTime dtinc { get; set; }
        [NotMapped]
        public object id { get; set; }
        public string mensagemretorno { get; set; }
        public DateTime dtalt { get; set; }
        public int qtdtentativatransmissao { get; set; }
    }
}
