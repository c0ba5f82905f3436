/*
 * Carries one shipment schedule: pickup and document keys, pickup and schedule numbers with series
 * and differentiator, driver, plate and carrier identifiers, plus an error flag and a message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_evnera_programacaoembarque_select
    {
        public string ChaveDocumentoColeta { get; set; }
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
        public string ChaveDocumento { get; set; }
        public long NumeroPedidoColeta { get; set; }
        public string SeriePedidoColeta { get; set; }
        public long NumeroProgramacaoEmbarque { get; set; }
        public string DiferenciadorProgramacaoEmbarque { get; set; }
        public string CpfMotorista { get; set; }
        public string PlacaVeiculo { get; set; }
        public string CnpjTransportadora { get; set; }
        /// <summary>
        /// Entregas and Ctes arrive as strings and are not parsed by this class.
        /// </summary>
        public string JsonEntregas { get; set; }
        public string JsonCtes { get; set; }
    }
}
