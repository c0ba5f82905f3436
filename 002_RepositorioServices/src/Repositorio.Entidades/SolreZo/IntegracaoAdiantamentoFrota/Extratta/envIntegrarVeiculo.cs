/*
 * Describes a vehicle to register with Extratta and links it by document number to an owner and a
 * driver. It also carries identification (chassi, placa, renavam), make, model and axle data,
 * fleet and branch references, and tracking technology.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envIntegrarVeiculo
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public string CPFCNPJProprietario { get; set; }
        public string CPFMotorista { get; set; }
        public string chassi { get; set; }
        public string placa { get; set; }
        /// <summary>
        /// renavam is a non-nullable long, so it is 0 when unset, while codigoDaOperacao and
        /// IBGECidade are nullable and stay null.
        /// </summary>
        public long renavam { get; set; }
        /// <summary>
        /// Both year fields are strings, not numbers.
        /// </summary>
        public string anoFabricacao { get; set; }
        public string anoModelo { get; set; }
        public string marca { get; set; }
        public string modelo { get; set; }
        public bool comTracao { get; set; }
        public int quantidadeEixos { get; set; }
        public int tipoContrato { get; set; }
        public int numeroFrota { get; set; }
        public long? codigoDaOperacao { get; set; }
        public string CNPJFilial { get; set; }
        /// <summary>
        /// município keeps its accented identifier, and any name-based mapping of this class uses
        /// it exactly as spelled.
        /// </summary>
        public string município { get; set; }
        public int? IBGECidade { get; set; }
        public string idTipoCavalo { get; set; }
        public string idTipoCarreta { get; set; }
        public string idTecnologia { get; set; }
        public string tecnologiaRastreamento { get; set; }
    }
}
