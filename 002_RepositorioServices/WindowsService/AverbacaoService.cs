/*
 * Each turn runs the pending averbação check, with parameters loaded on the first turn and
 * reloaded on every later one. It returns the wait the parameters give.
 */
namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de averbação automática: averbações de seguro pendentes enviadas ao EDIWS (Averbacao.VerificarAverbacaoPendente).
    /// </summary>
    public class AverbacaoService : ServicoBase
    {
        private Maintenance.AverbacaoService parametros;

        public AverbacaoService()
            : base("AverbacaoService")
        {
        }

        protected override int Executar()
        {
            if (parametros == null)
            {
                parametros = new Maintenance.AverbacaoService("AverbacaoService", "ServicoAverbacao");
            }
            else
            {
                parametros.CarregarParametros();
            }
            // DiasAnterior is negated before it is passed: a setting of 3 arrives as -3.
            new Averbacao.Averbacao(parametros.UrlAverbacao, parametros.MinutosInclusao, -parametros.DiasAnterior).VerificarAverbacaoPendente();
            return parametros.TempoPadraoProcessamento;
        }
    }
}
