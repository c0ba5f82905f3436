/*
 * Holds three routines of the electronic document processor. Each works inside the caller's
 * Transacao and reports through LogIncluir. CancelarDocumento chooses a web-service client by
 * document type and CT-e layout version, then writes the outcome back to the cancellation queue
 * row in every case. ProcessarEncerrarMDFe selects open manifests inside the configured day window
 * and hands each one to a single Transmitir instance. trocarNumeroNotaFiscalSaida runs a
 * verification database function and runs the number-swap function only when the verification
 * returns no message.
 */
using System;
using System.Linq;
using System.Xml;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.Drateviovirtual2;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Cancela o documento da fila de cancelamento: o CT-e 4.00 pela SEFAZ (SolreZo), os demais pelo EDIWS, que devolve
        /// o XML do cancelamento homologado (gravado por XMLCancelamento). A fila fica cancelada ou recusada (também quando a
        /// chamada falha), com a mensagem.
        /// </summary>
        private void CancelarDocumento(empresa_configuracao pEmpresaConfiguracao, filacancelamento pFila, Transacao pTransacao, LogIncluir plog)
        {
            // When pEmpresaConfiguracao is null, neither branch below replaces this object, so the
            // missing-configuration text is what the queue row and the log receive.
            var retorno = new RetornoDrateVioVirtual2Simples()
            {
                DescricaoRetorno = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", pFila.grupo, pFila.empresa)
            };

            try
            {
                // The version test is an exact string match, so any value other than "4.00" (for
                // example "4.0") falls to the EDIWS branch.
                if (pEmpresaConfiguracao != null && pFila.tipodocumento == (int)enuTipoDocEmissao.CTe && pEmpresaConfiguracao.versaolayoutcte == "4.00")
                {
                    using (var solreZo = new SolreZo.DratevioVirtual2.DratevioVirtual2(null, EventoWindowsLog, EventoWindowsFonte))
                    {
                        retorno = solreZo.CancelamentoDocumentoEletronico(pEmpresaConfiguracao.chaveacessowebservicedocumentoeletronico, pFila.tipodocumento, pFila.grupo, pFila.empresa,
                            pFila.filial, pFila.unidade, pFila.cnpjcpfcodigo, pFila.diferenciadornumero, pFila.serie, pFila.numero, pFila.codigousuario, pFila.justificativa);
                    }
                }
                else if (pEmpresaConfiguracao != null)
                {
                    // The timeout of 600000 ms is ten minutes. The endpoint is the same relative
                    // path that Transmitir builds for its EDIWS client.
                    using (var ws = new DrateVioVirtual2() { Url = cUrlWebService + "DrateVio/EDIWS/DrateVioVirtual2.asmx", Timeout = 600000 })
                    {
                        retorno = ws.CancelamentoDocumentoEletronico(pEmpresaConfiguracao.chaveacessowebservicedocumentoeletronico, pFila.tipodocumento, pFila.grupo, pFila.empresa,
                            pFila.filial, pFila.unidade, pFila.cnpjcpfcodigo, pFila.diferenciadornumero, pFila.serie, pFila.numero, pFila.codigousuario, pFila.justificativa);
                        // The cancellation XML is fetched and stored only on this branch and only
                        // after a successful answer. The 4.00 branch stores no XML here.
                        if (retorno.CodigoRetorno)
                        {
                            var xml = new XmlDocument();
                            // LoadXml throws on an empty or malformed export. The catch below then
                            // replaces only the message, so an accepted cancellation keeps
                            // CodigoRetorno true and the row is still marked cancelled, with the
                            // exception text as its message.
                            xml.LoadXml(ws.ExportXmlCancelamento(pEmpresaConfiguracao.chaveacessowebservicedocumentoeletronico, pFila.tipodocumento, pFila.chaveacesso));
                            XMLCancelamento.GravarXMLCancelamento(pTransacao, xml, pFila.chaveacesso, plog);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // CodigoRetorno is left as it was: the initial object's value if no service
                // answered, or the service's value if one did.
                retorno.DescricaoRetorno = ex.Message;
            }

            // This runs after the try, so the queue row is updated whether the call succeeded,
            // threw or was skipped.
            using (var repositorio = new filacancelamentoRepositorio(pTransacao.getContext()))
            {
                pFila.situacao = (int)(retorno.CodigoRetorno ? enumFilaCancelamentoSituacao.Cancelado : enumFilaCancelamentoSituacao.Recusado);
                pFila.mensagem = retorno.DescricaoRetorno;
                // Only situacao and mensagem are written; the other columns keep their loaded
                // values.
                repositorio.Atualizar(pFila, "situacao", "mensagem");
                repositorio.SaveAll();
            }
            // Success is logged at Debug and anything else at Warning, under the queue row's
            // document key.
            plog.GravarLog(retorno.CodigoRetorno ? enuTipoLog.Debug : enuTipoLog.Warning, ToString() + ".CancelarDocumento", retorno.DescricaoRetorno, null, pFila.tipodocumento,
                pFila.grupo, pFila.empresa, pFila.filial, pFila.unidade, pFila.diferenciadornumero, pFila.serie, pFila.numero);
        }

        /// <summary>
        /// Encerra os MDF-e autorizados marcados para encerramento automático (encerrarautomaticamente = 1) e ainda abertos.
        /// </summary>
        private void ProcessarEncerrarMDFe(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // One Transmitir instance serves every manifest in the loop.
                var transmitir = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);
                // This is the start of the window. With DiaAnteriorProcessarDocumento = 5, only
                // manifests included since the same time of day five days ago are considered.
                DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                using (var repositorio = new manifestoeletronicoRepositorio(pTransacao.getContext()))
                {
                    // Candidates are flagged for automatic closing, not yet closed and carry an
                    // access key, taken oldest first. ToList reads the whole set before
                    // EncerrarMDFe saves changes through the same context.
                    foreach (manifestoeletronico mdfe in repositorio.Get(x => x.encerrarautomaticamente == 1 && x.dtencerramento == null && x.chaveacessomdfe != null
                        && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.dtinc).ToList())
                    {
                        // The boolean result is ignored. A manifest that fails stays open and
                        // matches this filter again on the next run while it is still inside the
                        // window.
                        transmitir.EncerrarMDFe(mdfe, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // The try wraps the whole loop, so one exception stops the remaining manifests
                // until the next run.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarEncerrarMDFe", null, null, 142, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Troca o número provisório da nota fiscal de saída pelo definitivo da unidade (fnc_troca_numeros_documentos_na_impressao),
        /// conferidas a configuração de impressão e os dados a imprimir; o impedimento fica no log.
        /// </summary>
        private void trocarNumeroNotaFiscalSaida(notafiscalsaida pNotaFiscalSaida, Transacao pTransacao, LogIncluir plog)
        {
            var nota = pNotaFiscalSaida;
            string mensagem = null;
            // Document type 12 is passed to every call in this method: the configuration lookup,
            // both database functions and both logs.
            ConfiguracaoImpressao cfg = BuscarConfiguracaoImpressao(pTransacao, 12, nota.grupo, nota.empresa, nota.filial, nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero,
                nota.cnpjcpfcodigoemissor, null, (int)nota.codigousuario);
            // A non-empty configuration message blocks the swap and becomes the logged reason.
            if (!string.IsNullOrEmpty(cfg.Mensagem))
            {
                mensagem = cfg.Mensagem;
            }
            else
            {
                // The CNPJ is passed to the function as a literal. It is NULL when absent;
                // otherwise it is quoted with inner single quotes doubled, so ab'c becomes
                // 'ab''c'.
                string cnpj = string.IsNullOrEmpty(cfg.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + cfg.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'";
                // The check uses the diferenciador, série and number range chosen by the
                // configuration, not the note's own. An empty message in the first row means the
                // swap may proceed. First throws if the function returns no rows.
                mensagem = new fnc_verifica_dados_imprimirFuncao(pTransacao.getContext()).ExecuteProc("fnc_verifica_dados_imprimir", "12", nota.grupo.ToString(), nota.empresa.ToString(),
                    nota.filial.ToString(), nota.unidade.ToString(), cfg.DiferenciadorNumeroaserUtilizado.ToString(), cfg.SerieaserUtilizada.ToString(), nota.numero.ToString(), cnpj, "NULL",
                    nota.codigousuario.ToString(), cfg.NumeroInicialASerImpresso.ToString(), cfg.NumerofinalaSerImpresso.ToString(), "'I'", cfg.NumeroControleFormulario.ToString(),
                    cfg.NumeroInicial.ToString(), cfg.FiltrarPorSituacao == null ? "NULL" : cfg.FiltrarPorSituacao.ToString()).First().mensagem;
                if (string.IsNullOrEmpty(mensagem))
                {
                    // The arguments match the check, except that the 'I' flag and the form control
                    // number are dropped and the user code moves after the range.
                    var troca = new fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext()).ExecuteProc("fnc_troca_numeros_documentos_na_impressao", "12", nota.grupo.ToString(),
                        nota.empresa.ToString(), nota.filial.ToString(), nota.unidade.ToString(), cfg.DiferenciadorNumeroaserUtilizado.ToString(), cfg.SerieaserUtilizada.ToString(),
                        nota.numero.ToString(), cnpj, "NULL", cfg.NumeroInicialASerImpresso.ToString(), cfg.NumerofinalaSerImpresso.ToString(), nota.codigousuario.ToString(),
                        cfg.NumeroInicial.ToString(), cfg.FiltrarPorSituacao == null ? "NULL" : cfg.FiltrarPorSituacao.ToString()).First();
                    // A returned initial number of 0 means nothing was swapped, and the function's
                    // message (or a default text) becomes the reason. Any other value clears the
                    // message.
                    mensagem = troca.numeroinicialaserretornado == 0 ? (troca.mensagem ?? "Não foi possível trocar o número da nota fiscal de saída.") : null;
                }
            }

            // Only a blocked or failed swap is logged, and it is written twice: to the general log
            // and to the automatic-issuing log under the TrocarNumerosDocumentosNaImpressao
            // routine.
            if (mensagem != null)
            {
                plog.GravarLog(enuTipoLog.Warning, ToString() + ".trocarNumeroNotaFiscalSaida", mensagem, null, 12, nota.grupo, nota.empresa, nota.filial, nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, ToString() + ".trocarNumeroNotaFiscalSaida",
                    mensagem, (int)nota.codigousuario, 12, nota.grupo, nota.empresa, nota.filial, nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
            }
        }
    }
}
