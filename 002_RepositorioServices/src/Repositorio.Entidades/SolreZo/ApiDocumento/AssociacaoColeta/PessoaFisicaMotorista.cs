/*
 * Personal data for a motorista that repeats the first fields of PessoaFisicaFornecedor. It drops
 * dependentes, inscricaosuframa and escolaridade and uses the Motorista variants of naturalidade
 * and identidade.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class PessoaFisicaMotorista
    {
        public DateTime? datanascimento { get; set; }
        public string sexo { get; set; }
        public string estadocivil { get; set; }
        public string nomepai { get; set; }
        public string nomemae { get; set; }
        public long numeropis { get; set; }
        public string inscricaoinss { get; set; }
        public NaturalidadeMotorista naturalidade { get; set; }
        public IdentidadeMotorista identidade { get; set; }
    }
}
