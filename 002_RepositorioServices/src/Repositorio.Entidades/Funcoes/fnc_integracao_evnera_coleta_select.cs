/*
 * Carries one pickup record: the document key, sender, carrier and driver identifiers, pickup
 * number and series, and times. It also holds goods data, the recipient's address, route, expected
 * delivery, measures, value, pallets and helpers, plus an error flag and a message. It has no
 * logic of its own.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_evnera_coleta_select
    {
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
        public string ChaveDocumento { get; set; }
        public string CnpjRemetente { get; set; }
        public string CnpjTransportadora { get; set; }
        public string CpfMotorista { get; set; }
        /// <summary>
        /// The pickup number is a non-nullable long, so a missing value reads 0 rather than null.
        /// </summary>
        public long NumeroPedidoColeta { get; set; }
        public string SeriePedidoColeta { get; set; }
        /// <summary>
        /// DataHoraColeta is nullable, but the client pickup window below is two strings, so no
        /// time parsing happens here.
        /// </summary>
        public DateTime? DataHoraColeta { get; set; }
        public string HoraInicialClienteColetar { get; set; }
        public string HoraFinalClienteColetar { get; set; }
        public string EspecieMercadoria { get; set; }
        public int Quantidade { get; set; }
        public string RazaoDestinatario { get; set; }
        public string EndercoDestinatario { get; set; }
        public string NumeroDestinatario { get; set; }
        public string ComplementoDestinatario { get; set; }
        public string CidadeDestinatario { get; set; }
        public string UfDestinatario { get; set; }
        public string BairroDestinatario { get; set; }
        public string Trajeto { get; set; }
        public DateTime? DataHoraEntregaPrevista { get; set; }
        public string NaturezaMercadoria { get; set; }
        /// <summary>
        /// Measures, weights and value are nullable decimals, unlike Quantidade, QtdPallets and
        /// QtdAjudantes, which are ints that read 0 when unset.
        /// </summary>
        public decimal? MetragemCubica { get; set; }
        public decimal? Peso { get; set; }
        public decimal? PesoLiquido { get; set; }
        public decimal? PesoCubado { get; set; }
        public decimal? ValorMercadoria { get; set; }
        public int QtdPallets { get; set; }
        public int QtdAjudantes { get; set; }
        public string NomeEmbarcador { get; set; }
        public string VeiculoColeta { get; set; }
        public string CodigoEmbarcador { get; set; }
    }
}
