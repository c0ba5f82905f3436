/*
 * Shipment schedule for EvneRa: document keys, the pickup order it refers to by number and series,
 * its own number and distinguishing code, driver CPF, plate and carrier CNPJ.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque
{
    public class TagProgramacaoEmbarque
    {
        public string chaveDocumentos { get; set; }
        public string numeroPedidoColeta { get; set; }
        public string seriePedidoColeta { get; set; }
        public string chaveDocumentosColeta { get; set; }
        public string numeroProgramacaoEmbarque { get; set; }
        public string diferenciadorProgramacaoEmbarque { get; set; }
        public string cpfMotorista { get; set; }
        public string placaVeiculo { get; set; }
        public string cnpjTransportadora { get; set; }
        /// <summary>
        /// locaisEntrega starts null and holds one TagLocaisEntrega per delivery stop.
        /// </summary>
        public List<TagLocaisEntrega> locaisEntrega { get; set; }
    }
}
