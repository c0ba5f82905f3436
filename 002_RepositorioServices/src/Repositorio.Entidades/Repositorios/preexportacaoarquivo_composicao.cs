/*
 * Holds one item of a pending export, linked to its parent by idpreexportacaoarquivo. It describes
 * a document or report to generate and keeps nullable ids for the pdf, text and xml binaries.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class preexportacaoarquivo_composicao
    {
        [Key]
        public long id { get; set; }
        public int tipodocumento { get; set; }
        public int emissaoeletronica { get; set; }
        /// <summary>
        /// All document key columns are nullable, so an item need not name a document.
        /// </summary>
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long? numerosequencia { get; set; }
        public string chaveacesso { get; set; }
        /// <summary>
        /// idrelatorio_upload and idrelatorio are nullable ids.
        /// </summary>
        public long? idrelatorio_upload { get; set; }
        public long? idrelatorio { get; set; }
        public string parametro { get; set; }
        public int tipodocumentogerar { get; set; }
        /// <summary>
        /// idpreexportacaoarquivo is required and links the item to its parent row.
        /// </summary>
        public long idpreexportacaoarquivo { get; set; }
        public int situacao { get; set; }
        public int tipoarmazenamento { get; set; }
        /// <summary>
        /// dtgeracaodocumento is non-nullable and holds DateTime.MinValue if never set.
        /// </summary>
        public DateTime dtgeracaodocumento { get; set; }
        public string observacao { get; set; }
        /// <summary>
        /// One nullable id per output format: pdf, text and xml.
        /// </summary>
        public long? idarquivobinariopdf { get; set; }
        public long? idarquivobinariotext { get; set; }
        public long? idarquivobinarioxml { get; set; }
    }
}
