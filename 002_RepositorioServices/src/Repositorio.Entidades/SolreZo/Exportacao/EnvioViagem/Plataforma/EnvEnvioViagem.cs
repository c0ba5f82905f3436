/*
 * Request body for sending a trip. It carries requester id and token, credentials, trip number and
 * planned dates as text, and nested carrier, drivers, vehicle, origin, destination and stops.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class EnvEnvioViagem
    {
        public long solicitante_id { get; set; }
        public string solicitante_token { get; set; }
        public int fornecedor_id { get; set; }
        public string cliente_documento { get; set; }
        /// <summary>
        /// Nullable, unlike solicitante_id, so it can stay null while cliente_documento identifies
        /// the customer.
        /// </summary>
        public long? cliente_id { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public string numero_viagem { get; set; }
        public string tipo_operacao { get; set; }
        public string observacoes { get; set; }
        public string data_previsao_inicio { get; set; }
        public string data_previsao_fim { get; set; }
        public Transportador transportador { get; set; }
        /// <summary>
        /// This is a list, so one request can name several drivers.
        /// </summary>
        public List<Condutor> condutor { get; set; }
        public Tracionador tracionador { get; set; }
        public Origem origem { get; set; }
        public Destino destino { get; set; }
        /// <summary>
        /// Each stop carries its own sequencia, its customer and its documents.
        /// </summary>
        public List<PontoParada> ponto_parada { get; set; }
    }
}
