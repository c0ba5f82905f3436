/*
 * A detail row with a database-generated long id, linked by idintegmerclivre, holding idshipment,
 * trackingnumber, a decimal peso, status, download situation, chaveacesso and a message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomercadolivre_detalhe
    {
        /// <summary>
        /// The database assigns id on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public long idintegmerclivre { get; set; }
        public long idshipment { get; set; }
        public string trackingnumber { get; set; }
        public decimal peso { get; set; }
        public string status { get; set; }
        public int situacaodownloadxml { get; set; }
        public string chaveacesso { get; set; }
        public string mensagemretorno { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }
    }
}
