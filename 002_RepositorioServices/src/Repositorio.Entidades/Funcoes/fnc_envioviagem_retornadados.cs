/*
 * Trip data to send: number, note, planned departure and arrival, branch CNPJ, company name,
 * driver identity and licence, plate, and origins and destinations as strings.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_envioviagem_retornadados
    {
        public long numero { get; set; }
        public string observacao { get; set; }
        /// <summary>
        /// These DateTime fields are not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime dtprevisaosaida { get; set; }
        public DateTime dtprevisaochegada { get; set; }
        public string filial_cnpj { get; set; }
        public string empresa_nome { get; set; }
        public string motorista_cnpjcpf { get; set; }
        public string motorista_razaosocial { get; set; }
        public string motorista_carteirahabilitacao { get; set; }
        public DateTime motorista_dtvencimentocarteirahabilitacao { get; set; }
        public string placa { get; set; }
        public string origens { get; set; }
        public string destinos { get; set; }
    }
}
