/*
 * Motorista payload carried by Cadastro.Motorista and RetornoReceberCadastroMotorista. It combines
 * flat registration fields with nested address, contact, personal, habilitacao, bank and
 * vinculofuncionario objects.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class RetornoMotorista
    {
        /// <summary>
        /// cartoes and documentosdigitalizados start null, so a missing list and an empty list are
        /// different states.
        /// </summary>
        public List<Cartao> cartoes { get; set; }
        public List<DocumentoDigitalizado> documentosdigitalizados { get; set; }
        public string cnpjcpffilialvinculado { get; set; }
        public string cnpjcpffilialalocado { get; set; }
        public long codigounidadeavinculado { get; set; }
        public long codigounidadealocado { get; set; }
        public string tipocadastro { get; set; }
        public string razaosocial { get; set; }
        public string nomefantasia { get; set; }
        public string cnpjcpffornecedor { get; set; }
        /// <summary>
        /// numerorntrc is a single long here, while RetornoFornecedor nests a full RNTRC object.
        /// </summary>
        public long numerorntrc { get; set; }
        public bool ativoinativo { get; set; }
        public long codigointegracao { get; set; }
        public long codigosistemaexterno { get; set; }
        public long codigocentrocusto { get; set; }
        public string cnpjcpffuncionarioresponsavel { get; set; }
        /// <summary>
        /// motoristarecebecomissao is a string, not a bool like ativoinativo.
        /// </summary>
        public string motoristarecebecomissao { get; set; }
        public EnderecoMotorista endereco { get; set; }
        public ContatoMotorista contato { get; set; }
        public PessoaFisicaMotorista pessoafisica { get; set; }
        public Habilitacao habilitacao { get; set; }
        public DadosBancariosDepositoMotorista dadosbancariosdeposito { get; set; }
        public VinculoFuncionario vinculofuncionario { get; set; }
    }
}
