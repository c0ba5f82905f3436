/*
 * An occurrence recorded against an invoice of a freight document. It holds the location, the
 * document number, the invoice number and sequence, the occurrence and reason codes, the receiver,
 * the date and a note.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class conhecimento_notafiscal_ocorrencia
    {
        /// <summary>
        /// The key is sequencia alone, and numero is nullable, so a row can exist without a
        /// document number.
        /// </summary>
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int? numero { get; set; }
        public string sequencianotafiscal { get; set; }
        public int ocorrencia { get; set; }
        public long numeronotafiscal { get; set; }
        /// <summary>
        /// filialdigitado and unidadedigitado are text fields kept alongside the numeric filial and
        /// unidade.
        /// </summary>
        public string filialdigitado { get; set; }
        public string unidadedigitado { get; set; }
        public int codigomotivo { get; set; }
        public string recebedor { get; set; }
        public DateTime? dtocorrencia { get; set; }
        public string observacao { get; set; }
    }
}
