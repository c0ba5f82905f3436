/*
 * One row, keyed by int sequencia, with a nullable origin location, the including user, the
 * qtdtentativatransmissaogr counter, situacao, tipoemissao and tipoinclusao codes, and cancel,
 * close and emission dates.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciamentorisco
    {
        [Key]
        public int sequencia { get; set; }
        public int? grupodocumentoorigem { get; set; }
        public int? empresadocumentoorigem { get; set; }
        public int? filialdocumentoorigem { get; set; }
        public int? unidadedocumentoorigem { get; set; }
        public int usuariocodigoinclusao { get; set; }
        public int qtdtentativatransmissaogr { get; set; }
        public int situacao { get; set; }
        /// <summary>
        /// dtcancelamento and dtencerramento are nullable, so null means no date has been recorded,
        /// while dtemissao always holds a value.
        /// </summary>
        public DateTime? dtcancelamento { get; set; }
        public DateTime? dtencerramento { get; set; }
        public DateTime dtemissao { get; set; }
        public int encerrarautomaticamente { get; set; }
        public DateTime? dtinc { get; set; }
        public int tipoemissao { get; set; }
        public int tipoinclusao { get; set; }
    }
}
