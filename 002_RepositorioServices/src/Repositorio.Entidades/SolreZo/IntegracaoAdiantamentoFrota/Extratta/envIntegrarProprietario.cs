/*
 * Holds an owner registration for Extratta: credentials, identity and tax documents, contract
 * type, references, and lists of contacts and addresses.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envIntegrarProprietario
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public string CnpjCpf { get; set; }
        public string razaoSocial { get; set; }
        public string nomeFantasia { get; set; }
        public string RG { get; set; }
        public string RGOrgaoExpedidor { get; set; }
        /// <summary>
        /// RNTRC is an int here but a string in envIntegrarViagem, so a value moved between them
        /// needs conversion.
        /// </summary>
        public int RNTRC { get; set; }
        public string IE { get; set; }
        public DateTime? dataNascimento { get; set; }
        public string INSS { get; set; }
        public int tipoContrato { get; set; }
        /// <summary>
        /// Neither list is created by the class; both stay null until a caller assigns them.
        /// </summary>
        public List<envContatoProprietario> contatos { get; set; }
        public List<envEnderecoProprietario> enderecos { get; set; }
        public string referencia1 { get; set; }
        public string referencia2 { get; set; }
    }
}
