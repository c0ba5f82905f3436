/*
 * Event rows linked to a gerenciamentotemperatura by idgerenciamentotemperatura, each with
 * situacao, tipoevento, dates and its own attempt counter.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciamentotemperatura_evento
    {
        [Key]
        public long id { get; set; }
        public long idgerenciamentotemperatura { get; set; }
        public int situacao { get; set; }
        public int tipoevento { get; set; }
        public DateTime dtautorizacao { get; set; }
        public DateTime dtalt { get; set; }
        public int qtdtentativatransmissao { get; set; }
    }
}
