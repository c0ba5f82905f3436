/*
 * A document row linked by both idintegmerclivre and idintegmerclivredet, with chaveacesso,
 * tax_type, a download URL, situacao, a message and an attempt counter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomercadolivre_detalhedocumento
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public long idintegmerclivre { get; set; }
        public long idintegmerclivredet { get; set; }
        public string chaveacesso { get; set; }
        public int situacaodownloadxml { get; set; }
        public string tax_type { get; set; }
        public string urldownloadxml { get; set; }
        public string mensagemretorno { get; set; }
        /// <summary>
        /// This counter belongs to each document row and is kept apart from the counter in
        /// integracaomercadolivre.
        /// </summary>
        public int qtdtentativatransmissao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }
    }
}
