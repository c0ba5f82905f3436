/*
 * An insurance endorsement request for a document, holding the document type, identifiers and
 * emission date, the status, the returned XML, the event, the count of transmission attempts and
 * the issuing user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class averbacaoseguro
    {
        /// <summary>
        /// Key parts are declared out of order: by Column Order the key is empresa, grupo,
        /// sequencia. So Find takes its values in that order, for example Find(2, 1, 500L) for
        /// empresa 2, grupo 1, sequencia 500.
        /// </summary>
        [Key, Column(Order = 2)]
        public long sequencia { get; set; }
        public int? tipodocumento { get; set; }
        public DateTime dtemissaodocumento { get; set; }
        public DateTime dtinc { get; set; }
        public int situacao { get; set; }
        public string xmlretorno { get; set; }
        [Key, Column(Order = 1)]
        public int grupo { get; set; }
        [Key, Column(Order = 0)]
        public int empresa { get; set; }
        public int? filialdocumento { get; set; }
        public int? unidadedocumento { get; set; }
        public int? diferenciadornumerodocumento { get; set; }
        public int? seriedocumento { get; set; }
        public int? numerodocumento { get; set; }
        public int evento { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public int usuarioemissor { get; set; }
        public string cnpjcpfcodigoemissordocumento { get; set; }
    }
}
