/*
 * Carries erro and mensagem alongside the same acao, cnpjcpf and RetornoMotorista fields that
 * Cadastro.Motorista holds.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento
{
    public class RetornoReceberCadastroMotorista
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta.RetornoMotorista motorista { get; set; }
        public string acao { get; set; }
        public string cnpjcpf { get; set; }
    }
}
