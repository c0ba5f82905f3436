/*
 * Holds one vehicle's data as plain settable properties, with lists of digitized documents and
 * drivers and nested Emplacamento, ValePedagio and Rastreamento objects; it has no behaviour of
 * its own.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class RetornoVeiculo
    {
        /// <summary>
        /// Lists and nested objects start as null, since nothing here creates them.
        /// </summary>
        public List<DocumentoDigitalizado> documentosdigitalizados { get; set; }
        public List<MotoristaVeiculo> motoristas { get; set; }
        public string cnpjcpffilialvinculado { get; set; }
        public string cnpjcpffilialalocado { get; set; }
        /// <summary>
        /// Numeric codes are not nullable, so a missing value reads as 0, the same as a real 0.
        /// </summary>
        public long codigounidadevinculado { get; set; }
        public long codigounidadealocado { get; set; }
        /// <summary>
        /// Boolean flags read as false when not set.
        /// </summary>
        public bool ativoinativo { get; set; }
        public string placatemporaria { get; set; }
        public long numerofrota { get; set; }
        public string tipofrota { get; set; }
        public string placaanterior { get; set; }
        public string cnpjcpfproprietario { get; set; }
        public long codigorenavam { get; set; }
        public string numerochassi { get; set; }
        public string tipoveiculo { get; set; }
        public string tipoveiculodescricao { get; set; }
        /// <summary>
        /// Many flag-like fields such as this one are strings rather than bool, so any text can be
        /// stored in them.
        /// </summary>
        public string bitrem { get; set; }
        /// <summary>
        /// Weights, capacities and years are strings, so no numeric format is enforced here.
        /// </summary>
        public string tara { get; set; }
        public string marca { get; set; }
        public string marcadescricao { get; set; }
        public int modelo { get; set; }
        public string modelodescricao { get; set; }
        public string utilizacao { get; set; }
        public string utilizacaodescricao { get; set; }
        public string atividade { get; set; }
        public string atividadedescricao { get; set; }
        public string caracteristica { get; set; }
        public string caracteristicadescricao { get; set; }
        public string carroceria { get; set; }
        public string carroceriadescricao { get; set; }
        public string tipocarga { get; set; }
        public string tipocargadescricao { get; set; }
        public string capacidadecarga { get; set; }
        public string capacidadem3 { get; set; }
        public string anofabricacao { get; set; }
        public string anomodelo { get; set; }
        public string cnpjcpfpermissionaria { get; set; }
        public string emblemado { get; set; }
        public string levantareixo { get; set; }
        public int quantidadeeixoslevantados { get; set; }
        public string fixotransportadora { get; set; }
        public string utilizarcontacorrente { get; set; }
        public string anocarroceria { get; set; }
        public string corcabine { get; set; }
        public string corcarroceria { get; set; }
        /// <summary>
        /// Reads as 0 when not set.
        /// </summary>
        public decimal valorfipe { get; set; }
        public bool possuivinculoantt { get; set; }
        public long codigodetran { get; set; }
        /// <summary>
        /// Only the two dates are nullable, so a missing date stays null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? dataemisaocrv { get; set; }
        public string rebocador { get; set; }
        public string rebocado { get; set; }
        public DateTime? datahoratrocaplaca { get; set; }
        public string podesercoligado { get; set; }
        public string observacao { get; set; }
        public string alienacaofiduciaria { get; set; }
        public string veiculoescolta { get; set; }
        public string cnpjcpfempresaescolta { get; set; }
        public Emplacamento emplacamento { get; set; }
        /// <summary>
        /// Fully qualified because ValePedagio lives in the Cadastro namespace, which no using
        /// directive imports.
        /// </summary>
        public Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.ValePedagio valepedagio { get; set; }
        public Rastreamento rastreamento { get; set; }
    }
}
