namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retConsultarPagamento
    {
        public bool sucesso { get; set; }
        public object mensagem { get; set; }
        public string objeto { get; set; }
    }
}
