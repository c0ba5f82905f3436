/*
 * Pickup order for EvneRa, wrapped by JsonEnvioColeta. It carries document keys, the sender,
 * carrier and driver, pickup number and series, time windows, recipient address, expected
 * delivery, goods and measures, pallets, helpers, and shipper. Every field is a string, so dates,
 * times, weights and money keep whatever format the caller writes.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta
{
    public class ColetaJson
    {
        public string chaveDocumentos { get; set; }
        public string cnpjRemetente { get; set; }
        public string cnpjTransportadora { get; set; }
        public string cpfMotorista { get; set; }
        public string numeroPedidoColeta { get; set; }
        public string seriePedidoColeta { get; set; }
        /// <summary>
        /// Date and time are separate strings here, as they are for the customer's window and the
        /// expected delivery.
        /// </summary>
        public string dataColeta { get; set; }
        public string horaColeta { get; set; }
        public string horaInicialClienteColetar { get; set; }
        public string horaFinalClienteColetar { get; set; }
        public string especieMercadoria { get; set; }
        public string quantidade { get; set; }
        public string razaoDestinatario { get; set; }
        /// <summary>
        /// endercoDestinatario is spelled this way, and any name-based mapping uses that exact
        /// spelling.
        /// </summary>
        public string endercoDestinatario { get; set; }
        public string numeroDestinatario { get; set; }
        public string complementoDestinatario { get; set; }
        public string cidadeDestinatario { get; set; }
        public string ufDestinatario { get; set; }
        public string bairroDestinatario { get; set; }
        public string trajeto { get; set; }
        public string dataEntregaPrevista { get; set; }
        public string horaEntregaPrevista { get; set; }
        public string naturezaMercadoria { get; set; }
        public string metragemCubica { get; set; }
        /// <summary>
        /// The weights and metragemCubica are text too, so the decimal separator is whatever the
        /// caller writes.
        /// </summary>
        public string peso { get; set; }
        public string pesoLiquido { get; set; }
        public string pesoCubado { get; set; }
        public string valorMercadoria { get; set; }
        public string qtdPallets { get; set; }
        public string qtdAjudantes { get; set; }
        public string nomeEmbarcador { get; set; }
        public string veiculoColeta { get; set; }
        public string codigoEmbarcador { get; set; }
    }
}
