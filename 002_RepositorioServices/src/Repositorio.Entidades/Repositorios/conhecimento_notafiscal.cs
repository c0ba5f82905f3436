/*
 * An invoice row keyed by seven columns, grupo through numero. It holds the access key, model,
 * number, sequence, packing list and order references, series, date, tax bases and values, product
 * and goods values, weight, nature of operation and other notes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class conhecimento_notafiscal
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        [Key, Column(Order = 4)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 5)]
        public int serie { get; set; }
        /// <summary>
        /// numero is a long here, unlike the int numero in conhecimento, so joins between the two
        /// need a conversion.
        /// </summary>
        [Key, Column(Order = 6)]
        public long numero { get; set; }
        public string chaveacessonfe { get; set; }
        public string modelo { get; set; }
        /// <summary>
        /// numeronotafiscal is a long, while serienotafiscal and sequencianotafiscal are strings.
        /// </summary>
        public long numeronotafiscal { get; set; }
        public string sequencianotafiscal { get; set; }
        public string numeroromaneio { get; set; }
        public string numeropedido { get; set; }
        public string serienotafiscal { get; set; }
        public DateTime? dtemissao { get; set; }
        /// <summary>
        /// The tax and value fields are nullable decimals.
        /// </summary>
        public decimal? valorbasecalculoicms { get; set; }
        public decimal? valoricms { get; set; }
        public decimal? valorbasecalculoicmssubstituicaotributaria { get; set; }
        public decimal? valoricmssubstituicaotributaria { get; set; }
        public decimal? valorproduto { get; set; }
        public decimal? valormercadoria { get; set; }
        public decimal? peso { get; set; }
        public int? naturezaoperacao { get; set; }
        public string descricaooutros { get; set; }
    }
}
