/*
 * One payment event of an Extratta trip, used both in envIntegrarViagem and in envLiquidarParcela,
 * so a change here affects both requests.
 */
using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envViagemEvento
    {
        public int tipoEvento { get; set; }
        /// <summary>
        /// idViagemEvento stays null until set; retViagemEvento returns an id of the same type.
        /// </summary>
        public long? idViagemEvento { get; set; }
        public string numeroControle { get; set; }
        public decimal valorPagamento { get; set; }
        public int status { get; set; }
        public DateTime? dataValidade { get; set; }
        public decimal? valorBruto { get; set; }
        public long? idMotivo { get; set; }
        public bool habilitarPagamentoCartao { get; set; }
        public decimal? IRRPF { get; set; }
        public decimal? INSS { get; set; }
        public decimal? SESTSENAT { get; set; }
    }
}
