/*
 * Part of the document import that handles MultiCTe integrations. ThreadMULTICTE opens one
 * Transacao, wires its procedure log to a LogIncluir, and for each active MULTICTE integration
 * calls the CT-e and/or MDF-e import according to importarxml; any exception ends the whole pass
 * and is written to the Windows event log. BuscarConfigImportacao returns the import configuration
 * for a document type and branch, logging a warning when none exists.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Repositorio.DAL.AcessoDadosExterno;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Extensoes;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Importa os xml de CT-e e MDF-e das integrações MultiCTe ativas, conforme o que cada uma importa.
        /// </summary>
        private void ThreadMULTICTE()
        {
            try
            {
                // One transaction and one log serve every integration in the pass.
                using (Transacao transacao = new Transacao())
                {
                    LogIncluir log = new LogIncluir(enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                    transacao.SetProcedureLog(log.GravaLog);

                    using (integracaoxmlemitidoterceiro_xmlRepositorio repositorio = new integracaoxmlemitidoterceiro_xmlRepositorio(transacao.getContext()))
                    {
                        // ToList materializes the active integrations before the loop, so the
                        // imports can use the same context while iterating.
                        foreach (integracaoxmlemitidoterceiro_xml integxmlemitxml in repositorio.Get(x => x.tipointegracao == (int)enuTipoIntegracaoXMLEmitidoTerceiro.MULTICTE && x.ativo == (int)enuAtivo.ativo).ToList())
                        {
                            // CTE_E_MDFE matches both checks, so such an integration runs the CT-e
                            // import and then the MDF-e import; any other importarxml value
                            // imports nothing.
                            if (integxmlemitxml.importarxml == (int)enuImportarXML.CTE || integxmlemitxml.importarxml == (int)enuImportarXML.CTE_E_MDFE)
                            {
                                ProcessarImportacaoMULTICTE_ImportarXMLCTe_Versao2(integxmlemitxml, transacao, log);
                            }
                            if (integxmlemitxml.importarxml == (int)enuImportarXML.MDFE || integxmlemitxml.importarxml == (int)enuImportarXML.CTE_E_MDFE)
                            {
                                ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2(integxmlemitxml, transacao, log);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // A failure in one integration stops the loop for the remaining integrations.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, er);
            }
        }

        /// <summary>
        /// Configuração de importação (unidade e usuário emissor) do tipo de documento na filial; sem ela o xml não é importado.
        /// </summary>
        private integracaoxmlemitidoterceiro_documento BuscarConfigImportacao(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, xmldocumentoeletronico pXmlDocumento, Transacao pTransacao, LogIncluir plog)
        {
            using (integracaoxmlemitidoterceiro_documentoRepositorio repositorio = new integracaoxmlemitidoterceiro_documentoRepositorio(pTransacao.getContext()))
            {
                // Ordering by id makes the lowest id win when several rows match the same type,
                // grupo, empresa and filial.
                integracaoxmlemitidoterceiro_documento config = repositorio.Get(x => x.tipodocumento == pTipoDocumento && x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial).OrderBy(x => x.id).FirstOrDefault();
                if (config == null)
                {
                    // The xml's access key is logged so the document without configuration can be
                    // identified.
                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".BuscarConfigImportacao", "Configuração de importação não encontrada.", null, pTipoDocumento, pGrupo, pEmpresa, pFilial, null, null, null, null, null, null, pXmlDocumento.chaveacesso);
                }
                return config;
            }
        }
    }
}
