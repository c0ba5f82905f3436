/*
 * Data nested as RetornoVeiculo.rastreamento, mostly strings, with a few long codes.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Rastreamento
    {
        public string cnpjcpfcodigorastreador { get; set; }
        /// <summary>
        /// numeroantena and codigocontarastreadora are longs here but strings in the veiculo
        /// entity, so copying between them needs a conversion, and leading zeros are lost on the
        /// long side.
        /// </summary>
        public long numeroantena { get; set; }
        public long codigocontarastreadora { get; set; }
        public string integrarposicionamentorastreadora { get; set; }
        public string integrartelemetriarastreadora { get; set; }
        public string tecnologiarastreadora { get; set; }
        public string idtipocomunicacaorastreador { get; set; }
        public string tipocomunicacaorastreadordescricao { get; set; }
        public string rastreadormovel { get; set; }
        public long idrastreadoramodelorastreador { get; set; }
        public string rastreadoramodelorastreadordescricao { get; set; }
        /// <summary>
        /// There are three fixed sensor fields rather than a list, so a fourth sensor has no slot.
        /// </summary>
        public string sensortemperatura1 { get; set; }
        public string sensortemperatura2 { get; set; }
        public string sensortemperatura3 { get; set; }
        public string enderecowebrastreamentoveiculo { get; set; }
        public string usuariorastreamentowebveiculo { get; set; }
        public string senharastreamentowebveiculo { get; set; }
        public string nomeultimagerenciadorarisco { get; set; }
        public string foneultimagerenciadorarisco { get; set; }
    }
}
