/*
 * Result of a fleet advance call, kept above the provider folders, with success, message and the
 * administrator's situation code.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota
{
    public class RetornoWSAdiantamentoFrota
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
        public string codigoSituacaoAdministradora { get; set; }
    }
}
