/*
 * Personal data for a fornecedor. The nested identidade and naturalidade objects stay null unless
 * assigned.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class PessoaFisicaFornecedor
    {
        public DateTime? datanascimento { get; set; }
        public string sexo { get; set; }
        public string estadocivil { get; set; }
        public string nomepai { get; set; }
        public string nomemae { get; set; }
        /// <summary>
        /// numeropis is a long and quantidadedependentes an int, so both read 0 when unset;
        /// datanascimento is nullable instead.
        /// </summary>
        public long numeropis { get; set; }
        public string inscricaoinss { get; set; }
        public int quantidadedependentes { get; set; }
        public string inscricaosuframa { get; set; }
        public string escolaridade { get; set; }
        public IdentidadeFornecedor identidade { get; set; }
        public NaturalidadeFornecedor naturalidade { get; set; }
    }
}
