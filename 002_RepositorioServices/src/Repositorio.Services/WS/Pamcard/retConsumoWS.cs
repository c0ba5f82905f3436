/*
 * Result of one WSTransacional exchange. It holds an error flag and message, the raw request and
 * reply objects, the parsed tags and messages, and trip, parcel and toll fields kept as strings.
 */
using System.Collections.Generic;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary;

namespace Repositorio.Services.WS.Pamcard
{
    public class retConsumoWS
    {
        public bool Erro { get; set; }
        public object arquivoEnvio { get; set; }
        public object arquivoRetorno { get; set; }
        public string Mensagem { get; set; }
        public List<Tag> tagRetorno { get; set; }
        /// <summary>
        /// mensagens starts as an empty list, so callers can add to it without a null check, while
        /// tagRetorno has no initializer and stays null until it is set.
        /// </summary>
        public List<MensagemRetorno> mensagens { get; set; } = new List<MensagemRetorno>();
        public string idViagemAdministradora { get; set; }
        public string digitoViagemAdministradora { get; set; }
        public string statusParcelaConsultada { get; set; }
        public string statusPedagioConsultado { get; set; }
        public string dataPagamentoParcela { get; set; }
        public string statusViagemConsultada { get; set; }
        public string pedagioKm { get; set; }
        public string pedagioValor { get; set; }
        public string PedagioValorCarregado { get; set; }
        public string rotaID { get; set; }
    }
}
