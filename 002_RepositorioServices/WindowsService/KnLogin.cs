/*
 * Each turn runs the KnLogin export on one KnLoginExportacao kept across turns and returns its
 * TempoPadraoProcessamento.
 */
using Repositorio.Services.KnLogin;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de exportação KnLogin: embarques atingidos pelas alterações auditadas (KnLoginExportacao).
    /// </summary>
    public class KnLogin : ServicoBase
    {
        private KnLoginExportacao exportacao;

        public KnLogin()
            : base("KnLogin")
        {
        }

        protected override int Executar()
        {
            if (exportacao == null)
            {
                // The export object is built on the first turn, inside Executar, not when the
                // service object is constructed.
                exportacao = new KnLoginExportacao();
            }
            exportacao.ExecutarProcedimento();
            return exportacao.ParametroSistema.TempoPadraoProcessamento;
        }
    }
}
