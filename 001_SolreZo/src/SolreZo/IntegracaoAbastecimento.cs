/*
 * Runs one import through ImportacaoAbastecimento. The idImportacaoEdi route value is parsed as
 * Int64, so a non-numeric value throws before the service is created.
 */
using Repositorio.Entidades.SolreZo.IntegracaoAbastecimento;

namespace SolreZo
{
    public class IntegracaoAbastecimento : Startup, IIntegracaoAbastecimento
    {
        public RetornoWS ExecutarImportacao(string idImportacaoEdi)
        {
            return new Repositorio.Services.SolreZo.IntegracaoAbastecimento.ImportacaoAbastecimento(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ExecutarImportacao(long.Parse(idImportacaoEdi));
        }
    }
}
