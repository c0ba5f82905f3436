/*
 * Holds the data for registering a driver with Extratta. It opens with the CNPJAplicacao, token
 * and CNPJEmpresa credentials used by the other Extratta request classes, then carries identity
 * documents, licence, contract type, contact, address and parents' names.
 */
using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envIntegrarMotorista
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public string nome { get; set; }
        public string RG { get; set; }
        public string RGOrgaoExpedidor { get; set; }
        public string CPF { get; set; }
        public string sexo { get; set; }
        public string CNH { get; set; }
        public string CNHCategoria { get; set; }
        /// <summary>
        /// validadeCNH is a plain string, unlike dataNascimento, so its date format is whatever the
        /// caller writes.
        /// </summary>
        public string validadeCNH { get; set; }
        /// <summary>
        /// tipoContrato is a non-nullable int, so it holds 0 when unset, while the nullable
        /// location codes below stay null.
        /// </summary>
        public int tipoContrato { get; set; }
        public string celular { get; set; }
        public string email { get; set; }
        /// <summary>
        /// BACENPais is a long while both IBGE codes are int.
        /// </summary>
        public long? BACENPais { get; set; }
        public int? IBGEEstado { get; set; }
        public int? IBGECidade { get; set; }
        public string CEP { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string complemento { get; set; }
        public string nomeMae { get; set; }
        public string nomePai { get; set; }
        public DateTime? dataNascimento { get; set; }
    }
}
