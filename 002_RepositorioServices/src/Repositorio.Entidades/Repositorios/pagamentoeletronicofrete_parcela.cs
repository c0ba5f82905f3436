/*
 * Holds one parcela row under the parent key grupo, empresa and sequencia, with
 * numerodocumentoorigem completing the key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete_parcela
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long sequencia { get; set; }
        [Key, Column(Order = 3)]
        public long numerodocumentoorigem { get; set; }
        /// <summary>
        /// idparcelaadministradora and protocolopagamento are strings and may be null.
        /// </summary>
        public string idparcelaadministradora { get; set; }
        public string protocolopagamento { get; set; }
        /// <summary>
        /// valor is decimal, so amounts keep exact base-10 digits. dtvencimento may be null.
        /// </summary>
        public decimal valor { get; set; }
        public DateTime? dtvencimento { get; set; }
    }
}
