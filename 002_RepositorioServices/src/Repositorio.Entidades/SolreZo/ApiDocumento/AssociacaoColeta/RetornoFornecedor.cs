/*
 * Fornecedor payload carried by Cadastro.Fornecedor. It combines flat identification fields with
 * nested objects for address, contact, tax, personal, bank, ISO, contract and RNTRC data.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class RetornoFornecedor
    {
        /// <summary>
        /// This type creates none of its lists or nested objects, so each stays null until
        /// assigned.
        /// </summary>
        public List<Cartao> cartoes { get; set; }
        public List<DocumentoDigitalizado> documentosdigitalizados { get; set; }
        public string cnpjcpffilialvinculado { get; set; }
        public string cnpjcpffilialalocado { get; set; }
        /// <summary>
        /// Unit codes are longs, while the matching filial references are strings.
        /// </summary>
        public long codigounidadevinculado { get; set; }
        public long codigounidadealocado { get; set; }
        public string tipocadastro { get; set; }
        public string razaosocial { get; set; }
        public string nomefantasia { get; set; }
        public long numerocadastrocontribuinteestrangeiro { get; set; }
        public bool ativoinativo { get; set; }
        public string cnpjcpfcodigoholding { get; set; }
        /// <summary>
        /// tacequiparado and ignorageracaopef are strings, so their accepted values are not
        /// enforced here.
        /// </summary>
        public string tacequiparado { get; set; }
        public string ignorageracaopef { get; set; }
        public EnderecoFornecedor endereco { get; set; }
        public ContatoFornecedor contato { get; set; }
        public DadosFiscaisFornecedor dadosfiscais { get; set; }
        public PessoaFisicaFornecedor pessoafisica { get; set; }
        public DadosBancariosDepositoFornecedor dadosbancariosdeposito { get; set; }
        public ISO iso { get; set; }
        public Contratacao contratacao { get; set; }
        public RNTRC rntrc { get; set; }
    }
}
