/*
 * Stores bank collection account settings keyed by group, company, bank, branch, account, assignor
 * code and collection mode. Each row carries agreement, operation, portfolio, protest, document
 * type, discount and late-interest codes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class banco_conta_cedente
    {
        /// <summary>
        /// Seven-part key, four parts of which are strings, so branch or account text written with
        /// and without leading zeros counts as two different keys.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int banco { get; set; }
        [Key, Column(Order = 3)]
        public string agencia { get; set; }
        [Key, Column(Order = 4)]
        public string conta { get; set; }
        [Key, Column(Order = 5)]
        public string codigocedente { get; set; }
        [Key, Column(Order = 6)]
        public string modalidadecobranca { get; set; }
        public string codigoconvenio { get; set; }
        /// <summary>
        /// idcadastrointegracao is a non-nullable long, the same type as the id of
        /// cadastrointegracao.
        /// </summary>
        public long idcadastrointegracao { get; set; }
        public string codigooperacao { get; set; }
        public string codigocarteira { get; set; }
        public string instrucaoprotesto { get; set; }
        public string tipodocumento { get; set; }
        public int? gerarnuerodocumentocomposto { get; set; }
        public string codigodesconto { get; set; }
        /// <summary>
        /// percentualvalordesconto is nullable, so it is null when no percentage is stored.
        /// </summary>
        public decimal? percentualvalordesconto { get; set; }
        public string codigojurosmora { get; set; }
    }
}
