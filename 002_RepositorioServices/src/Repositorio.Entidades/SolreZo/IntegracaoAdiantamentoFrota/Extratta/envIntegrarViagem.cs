/*
 * Describes a trip to submit to Extratta. It carries credentials, the parties by CPF or CNPJ,
 * driver and vehicle, dates and statuses, freight and tax values, cargo details and card number.
 * Nested lists hold establishments, discounts, additions, rules and payment events, and there is a
 * toll block. The reply is read through retIntegrarViagem, whose objeto returns the trip id and
 * event ids.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envIntegrarViagem
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        /// <summary>
        /// idViagem is a non-nullable long, so it holds 0 when unset.
        /// </summary>
        public long idViagem { get; set; }
        public string CPFCNPJClienteOrigem { get; set; }
        public string CPFCNPJClienteDestino { get; set; }
        public string CPFCNPJClienteTomador { get; set; }
        public string CPFCNPJProprietario { get; set; }
        public string nomeProprietario { get; set; }
        /// <summary>
        /// RNTRC is a string here, while envIntegrarProprietario holds it as an int.
        /// </summary>
        public string RNTRC { get; set; }
        public string CNPJFilial { get; set; }
        public string razaoSocialFilial { get; set; }
        public long? idCarga { get; set; }
        public string CPFMotorista { get; set; }
        public string placa { get; set; }
        public DateTime? dataEmissao { get; set; }
        public DateTime? dataColeta { get; set; }
        public DateTime? dataPrevisaoEntrega { get; set; }
        /// <summary>
        /// statusViagem and statusIntegracao are bare ints with no enum attached, so their codes
        /// are chosen by the caller.
        /// </summary>
        public int statusViagem { get; set; }
        public int statusIntegracao { get; set; }
        public bool habilitarDeclaracaoCiot { get; set; }
        public bool forcarCiotNaoEquiparado { get; set; }
        public int naturezaCarga { get; set; }
        public string documentoCliente { get; set; }
        public string numeroControle { get; set; }
        /// <summary>
        /// carretas is a list of strings and, like every list below, starts out null.
        /// </summary>
        public List<string> carretas { get; set; }
        /// <summary>
        /// valorFrete, pesoSaida and valorMercadoria are non-nullable decimals that are 0 when
        /// unset, while IRRPF, INSS and SESTSENAT are nullable and can stay null.
        /// </summary>
        public decimal valorFrete { get; set; }
        public decimal? IRRPF { get; set; }
        public decimal? INSS { get; set; }
        public decimal? SESTSENAT { get; set; }
        public decimal pesoSaida { get; set; }
        public decimal valorMercadoria { get; set; }
        public int quantidade { get; set; }
        public string produto { get; set; }
        public int unidade { get; set; }
        public string coleta { get; set; }
        public string entrega { get; set; }
        public string numeroDocumento { get; set; }
        public long? numeroCartao { get; set; }
        public List<envViagemEstabelecimento> viagemEstabelecimentos { get; set; }
        /// <summary>
        /// envViagemOutroDesconto declares no members, so entries in this list carry no data.
        /// </summary>
        public List<envViagemOutroDesconto> viagemOutrosDescontos { get; set; }
        public List<envViagemOutroAcrescimo> viagemOutrosAcrescimos { get; set; }
        public List<envViagemRegra> viagemRegra { get; set; }
        public List<envViagemEvento> viagemEventos { get; set; }
        /// <summary>
        /// pedagio holds only a supplier code; the toll amount is kept separately in valorPedagio.
        /// </summary>
        public envPedagio pedagio { get; set; }
        public decimal? valorPedagio { get; set; }
        /// <summary>
        /// pedagioBaixado is a string, not a bool.
        /// </summary>
        public string pedagioBaixado { get; set; }
    }
}
