/*
 * A freight document keyed by the same seven columns as coleta. It holds the parties and the
 * payer, the user, the CT-e access key, emission and inclusion flags, dates, nature of operation,
 * tax and value totals, and cargo data.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class conhecimento
    {
        /// <summary>
        /// Key order is grupo, empresa, filial, unidade, diferenciadornumero, serie, numero.
        /// </summary>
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
        [Key, Column(Order = 6)]
        public int numero { get; set; }
        public string remetente { get; set; }
        public string destinatario { get; set; }
        public string cnpjcpfcodigopagadorfrete { get; set; }
        public int? codigousuario { get; set; }
        public string chaveacessocte { get; set; }
        public int emissaoeletronica { get; set; }
        public int tipoinclusao { get; set; }
        /// <summary>
        /// usuarioemissor is a nullable int here, while afretamento stores it as a long.
        /// </summary>
        public int? usuarioemissor { get; set; }
        public int? tipodocumento { get; set; }
        public DateTime? dtcancelamento { get; set; }
        public DateTime? dtemissao { get; set; }
        public int? naturezaoperacao { get; set; }
        public int tomadorservico { get; set; }
        /// <summary>
        /// Every value and tax field is a nullable decimal, so sums over them must handle null.
        /// </summary>
        public decimal? valortotalprestacao { get; set; }
        public decimal? valorbasecalculoicms { get; set; }
        public decimal? percaliquotaicms { get; set; }
        public decimal? valoricms { get; set; }
        public decimal? valortotalmercadoria { get; set; }
        public string naturezamercadoria { get; set; }
        public decimal? peso { get; set; }
    }
}
