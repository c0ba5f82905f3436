/*
 * One row, keyed by sequencia, identifies a document by nullable columns running from grupo to
 * numero. It also carries one int gerar column per document kind, plus origem, the issuing user
 * and chaveacesso.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico
    {
        [Key]
        public int sequencia { get; set; }
        /// <summary>
        /// The identifying columns are nullable, so a row can be stored before a document number
        /// exists, and code that reads them must handle null.
        /// </summary>
        public int? tipodocumento { get; set; }
        public int agrupador { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public int? numero { get; set; }
        public int usuariocodigoemissor { get; set; }
        /// <summary>
        /// Each gerar column is stored as an int rather than a bool, so checks against it compare
        /// numeric codes.
        /// </summary>
        public int gerarconhecimento { get; set; }
        public int gerarnotafiscalservico { get; set; }
        public int gerarredespachorecebido { get; set; }
        public int gerarcrt { get; set; }
        public int gerarrecibo { get; set; }
        public int gerarprogramacaoembarquevazio { get; set; }
        /// <summary>
        /// dtinc is non-nullable, so a new object keeps DateTime.MinValue unless this field is set.
        /// </summary>
        public DateTime dtinc { get; set; }
        public int origem { get; set; }
        public int dratevioi { get; set; }
        public string chaveacesso { get; set; }
        public int gerartransporte { get; set; }
        public int gerarmic { get; set; }
        public int gerarprogramacaoembarque { get; set; }
        public int gerardocumentoapartirxmlmdfe { get; set; }
        public int gerarmanifesto { get; set; }
        public int gerarmdfe { get; set; }
        public int gerarredespacho { get; set; }
    }
}
