/*
 * Holds one queued e-mail row keyed by id. It keeps the message text and recipients, the send
 * options and a logenvio text. It also carries the identifying columns of a source document and of
 * an optional manifesto.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ocorrencia_filaemail
    {
        /// <summary>
        /// Single long key. It holds 0 on a new instance until a value is assigned.
        /// </summary>
        [Key]
        public long id { get; set; }
        public int situacaoemail { get; set; }
        public DateTime dtinc { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int ocorrencia { get; set; }
        public int tipodocumentoorigem { get; set; }
        /// <summary>
        /// Message and recipient fields are single strings, not collections.
        /// </summary>
        public string emailconteudo { get; set; }
        public string emailassunto { get; set; }
        /// <summary>
        /// The source document's identity is spread over the *documentoorigem columns: grupo and
        /// empresa further down, then filial, unidade, diferenciadornumero, serie, dtemissao and
        /// numerosequencia here.
        /// </summary>
        public int filialdocumentoorigem { get; set; }
        public int unidadedocumentoorigem { get; set; }
        public int diferenciadornumerodocumentoorigem { get; set; }
        public int seriedocumentoorigem { get; set; }
        public DateTime? dtemissaodocumentoorigem { get; set; }
        public long numerosequenciadocumentoorigem { get; set; }
        public string emaildestinatario { get; set; }
        public string emailretorno { get; set; }
        public string emailcopiaoculta { get; set; }
        public string emailcopia { get; set; }
        /// <summary>
        /// enviarcomprovante and compactararquivo are int flags, not bool.
        /// </summary>
        public int enviarcomprovante { get; set; }
        public int compactararquivo { get; set; }
        /// <summary>
        /// idexportacaoarquivo is nullable, so a row may reference no export file.
        /// </summary>
        public long? idexportacaoarquivo { get; set; }
        public string logenvio { get; set; }
        public int grupodocumentoorigem { get; set; }
        public int empresadocumentoorigem { get; set; }
        public string cnpjcpfcodigoemissordocumentoorigem { get; set; }
        /// <summary>
        /// Every column from here down is nullable, so a row can leave the digitado, sequencia,
        /// manifesto, nota fiscal number and dtocorrencia values null.
        /// </summary>
        public int? filialdigitadodocumentoorigem { get; set; }
        public int? unidadedigitadodocumentoorigem { get; set; }
        public int? sequenciadocumentoorigem { get; set; }
        /// <summary>
        /// The seven manifesto columns each accept null independently; nothing here forces them to
        /// be filled as a set.
        /// </summary>
        public int? grupomanifesto { get; set; }
        public int? empresamanifesto { get; set; }
        public int? filialmanifesto { get; set; }
        public int? unidademanifesto { get; set; }
        public int? diferenciadornumeromanifesto { get; set; }
        public int? seriemanifesto { get; set; }
        public long? numerosequenciamanifesto { get; set; }
        public long? numeronotafiscaldocumentoorigem { get; set; }
        public DateTime? dtocorrencia { get; set; }
    }
}
