/*
 * Maps a fatura keyed by grupo, empresa, filial, unidade and sequencia in that Column order, even
 * though sequencia is declared first. It holds the origin document fields, cancellation date and
 * user, and collection data such as nossonumero, banco, agencia, conta, codigocedente,
 * modalidadecobranca and posicaocnab. It also holds the due date and amounts for printing,
 * discount, daily delay, fine, interest and bank postage.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class fatura
    {
        [Key, Column(Order = 4)]
        public int sequencia { get; set; }
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        public string cliente { get; set; }
        /// <summary>
        /// The origin document fields are strings, unlike the int and long key fields of a
        /// document, so comparing them with a document's numbers needs a conversion.
        /// </summary>
        public string grupodocumentoorigem { get; set; }
        public string empresadocumentoorigem { get; set; }
        public string filialdocumentoorigem { get; set; }
        public string unidadedocumentoorigem { get; set; }
        public string diferenciadornumerodocumentoorigem { get; set; }
        public string seriedocumentoorigem { get; set; }
        public string numerosequenciadocumentoorigem { get; set; }
        public int composicao { get; set; }
        public DateTime? dtcancelamento { get; set; }
        public long codigousuario { get; set; }
        public string nossonumero { get; set; }
        public int? banco { get; set; }
        public int? tipodocumentofaturado { get; set; }
        public int? diferenciadornumero { get; set; }
        public DateTime? dtemissao { get; set; }
        public int posicaocnab { get; set; }
        public long numero { get; set; }
        public string agencia { get; set; }
        public string conta { get; set; }
        public string codigocedente { get; set; }
        public string modalidadecobranca { get; set; }
        public DateTime? dtvencimento { get; set; }
        /// <summary>
        /// Amounts and percentages are nullable decimals, so a stored null is distinct from zero.
        /// </summary>
        public decimal? valorimpressao { get; set; }
        public int? diasprotesto { get; set; }
        public decimal? valordescontosconcedidos { get; set; }
        public decimal? valordiarioatraso { get; set; }
        public decimal? percentualmulta { get; set; }
        public decimal? valorportebancario { get; set; }
        public DateTime? dtdesconto { get; set; }
        public decimal? percentualjuros { get; set; }
    }
}
