/*
 * Payload of a trip-registration reply: the trip's idViagem, plus the events, fiscal document ids,
 * toll data and CIOT data returned for it.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class objIntegrarViagem
    {
        public List<retViagemEvento> eventos { get; set; }
        public List<retDocumentoFiscal> idsViagemDocumento { get; set; }
        public retPedagio pedagio { get; set; }
        public retCIOT ciot { get; set; }
        public long idViagem { get; set; }
    }
}
