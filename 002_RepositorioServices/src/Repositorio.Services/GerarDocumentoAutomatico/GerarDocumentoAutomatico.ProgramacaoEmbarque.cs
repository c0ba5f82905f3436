/*
 * Turns one automatic-document request into a shipment schedule by running a database function,
 * then may run two further route steps (roteirizador and jsoncercaeletronica) against external web
 * services. Each route step is a round trip: an "E" call builds a payload and endpoint, that
 * payload is POSTed as JSON, and an "I" call stores the service's reply. Every database call uses
 * the context of the caller's Transacao, so all writes go through that shared context. Failures
 * are written to two logs rather than thrown, so the caller never sees an exception from here. The
 * request's status update and control-row removal happen only when calcularrotograma was
 * requested.
 */
using System;
using System.Web.Script.Serialization;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Util;
using System.Data.Entity;
using System.Security.Cryptography.X509Certificates;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        #region Métodos Privados

        /// <summary>
        /// Processes request pGerarDocAut by its usuariocodigoemissor and sequencia. When
        /// calcularrotograma is set, the method ends by setting gerarprogramacaoembarque to 7 and
        /// deleting the request's control row with code 200. The status update and deletion run
        /// even if the route steps failed. Nothing is returned; results are visible only in the
        /// database and the logs.
        /// </summary>
        private void GerarProgramacaoEmbarqueApartirColeta(gerardocumentoautomatico pGerarDocAut, Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            // Any exception not caught by the inner rotograma catch lands in the outer catch. It
            // is logged with level 2 and swallowed, so the method simply returns.
            try
            {
                // The result carries erro, mensagem, the schedule key (grupo, empresa,
                // diferenciadorprogramacaoembarque, numeroprogramacaoembarque) and a JSON string
                // camposadicionais that drives the rest of the method.
                fnc_gerardocumentoautomatico_processar_programacaoembarque retornoFunc = new fnc_gerardocumentoautomatico_processar_programacaoembarqueFuncao(pTransacao.getContext()).Executar(pGerarDocAut.usuariocodigoemissor, pGerarDocAut.sequencia);

                if (retornoFunc.erro)
                {
                    // The log is tied to the schedule when the function got far enough to return a
                    // schedule number. Otherwise it is tied to the source document's own key
                    // fields taken from pGerarDocAut.
                    if (retornoFunc.numeroprogramacaoembarque != null)
                    {
                        // With usuariocodigoemissor 5 and sequencia 42 this yields the quoted
                        // function name followed by "paramêtros(5,42): ", a newline, and the
                        // function's own message.
                        var mensagem = String.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_programacaoembarque\" paramêtros({0},{1}): ", pGerarDocAut.usuariocodigoemissor, pGerarDocAut.sequencia) + System.Environment.NewLine + retornoFunc.mensagem;
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                        // The first argument is 2 for failures of the main function and for the
                        // outer catch, and 3 for failures inside the rotograma steps. The resource
                        // code 200 matches the control row deleted at the end.
                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                    }
                    else
                    {
                        var mensagem = String.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_programacaoembarque\" paramêtros({0},{1}): ", pGerarDocAut.usuariocodigoemissor, pGerarDocAut.sequencia) + System.Environment.NewLine + retornoFunc.mensagem;
                        // Without a schedule number, the entry is keyed by the request's
                        // tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero,
                        // serie and numero. The sequencia is passed as idorigem.
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, null, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero, idorigem: pGerarDocAut.sequencia);
                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero);
                    }
                }
                else
                {
                    // A null or empty camposadicionais ends processing here. No route steps run,
                    // the status stays unchanged and the control row is kept.
                    if (!String.IsNullOrEmpty(retornoFunc.camposadicionais))
                    {
                        // JavaScriptSerializer maps the JSON onto the typed object. Malformed JSON
                        // throws, and the outer catch logs it, so the status update below is
                        // skipped too.
                        fnc_gerardocumentoautomatico_processar_programacaoembarque_CamposAdicionais objCampo = new JavaScriptSerializer().Deserialize<fnc_gerardocumentoautomatico_processar_programacaoembarque_CamposAdicionais>(retornoFunc.camposadicionais);
                        // The comparison with true treats a null flag as false. This block is the
                        // only place where the request status is set to 7 and its control row is
                        // removed.
                        if (objCampo.calcularrotograma == true)
                        {
                            #region Calcular Rotograma
                            // This inner try keeps a failure in any route step from skipping the
                            // control-processing region below. The exception is logged with level
                            // 3 and execution continues.
                            try
                            {
                                // All four rotograma key parts must be present because the (int)
                                // casts below would throw on a null nullable. The vehicle must
                                // also be a non-empty string.
                                if (objCampo.gruporotograma != null && objCampo.empresarotograma != null && !String.IsNullOrEmpty(objCampo.veiculorotograma) && objCampo.sequenciarotograma != null)
                                {
                                    #region Roteirizador
                                    // The roteirizador round trip is optional. The
                                    // jsoncercaeletronica round trip below runs whether this one
                                    // was skipped, failed or succeeded.
                                    if (objCampo.roteirizarrotograma == true)
                                    {
                                        // The variable is declared outside the using so its result
                                        // survives disposal of the function object. It is later
                                        // overwritten by the "I" call's result.
                                        fnc_rotograma_processar_otimizacaoentregas roteirizador = null;

                                        // Mode "E" with the rotograma key produces the web service
                                        // address (enderecows) and the JSON body (documentos) to
                                        // send. The function object is disposed right after the
                                        // call.
                                        using (fnc_rotograma_processar_otimizacaoentregasFuncao fncRoteiizador = new fnc_rotograma_processar_otimizacaoentregasFuncao(pTransacao.getContext()))
                                            roteirizador = fncRoteiizador.Executar("E", 1, (int)objCampo.gruporotograma, (int)objCampo.empresarotograma, objCampo.veiculorotograma, (int)objCampo.sequenciarotograma, null);

                                        // On error nothing is sent to the web service, and the
                                        // failure is logged against the schedule returned by the
                                        // main function.
                                        if (roteirizador.erro)
                                        {
                                            var mensagem = String.Format("Retorno método \"fnc_rotograma_processar_otimizacaoentregas\": ") + System.Environment.NewLine + roteirizador.mensagem;
                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                            plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                        }
                                        else
                                        {
                                            #region Integrar arquivos gerados na integração
                                            // The documentos payload from the "E" call is POSTed
                                            // with content type application/json to the address
                                            // that same call returned.
                                            RestRetorno respostaWs = new RestCliente(roteirizador.enderecows, HttpVerb.POST, "application/json") { postDados = roteirizador.documentos }.MakeRequest(TipoClient.WebService);

                                            // A null response and an Erro status both stop this
                                            // round trip before the "I" call. Despite the
                                            // "Processo Abortado" text, execution continues with
                                            // the jsoncercaeletronica step.
                                            if (respostaWs == null || respostaWs.situacao == SituacaoRetorno.Erro)
                                            {
                                                String mensagem;

                                                // Only a non-null error response has a
                                                // descricaoRetorno to report. A null response gets
                                                // the fixed message instead.
                                                if (respostaWs != null && respostaWs.situacao == SituacaoRetorno.Erro)
                                                    mensagem = String.Format("Processo Abortado! Erro: {0}", respostaWs.descricaoRetorno);
                                                else
                                                    mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";

                                                plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                                plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                            }
                                            else
                                            {
                                                // Mode "I" hands the service's reply
                                                // (descricaoRetorno) back to the database function
                                                // with the same rotograma key and an extra false
                                                // argument. A fresh function object is used because
                                                // the first one was disposed.
                                                using (fnc_rotograma_processar_otimizacaoentregasFuncao fncRoteiizador = new fnc_rotograma_processar_otimizacaoentregasFuncao(pTransacao.getContext()))
                                                    roteirizador = fncRoteiizador.Executar("I", 1, (int)objCampo.gruporotograma, (int)objCampo.empresarotograma, objCampo.veiculorotograma, (int)objCampo.sequenciarotograma, respostaWs.descricaoRetorno, false);

                                                // Only a failed import is logged; a successful one
                                                // leaves no log entry here.
                                                if (roteirizador.erro)
                                                {
                                                    var mensagem = String.Format("Retorno método \"fnc_rotograma_processar_otimizacaoentregas\": ") + System.Environment.NewLine + roteirizador.mensagem;
                                                    plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                                    plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                                }
                                            }

                                            #endregion
                                        }
                                    }
                                    #endregion

                                    #region Processar Json Cerca Eletronica
                                    // This step always runs once the rotograma key is complete,
                                    // independent of the roteirizador outcome above.
                                    fnc_rotograma_processar_jsoncercaeletronica jsonCerca = null;
                                    // Mode "E" returns the endpoint (enderecows) and the payload
                                    // (percursotrajeto). The two nulls fill positions between
                                    // empresa and vehicle that this call does not use.
                                    using (fnc_rotograma_processar_jsoncercaeletronicaFuncao fncJsonCerca = new fnc_rotograma_processar_jsoncercaeletronicaFuncao(pTransacao.getContext()))
                                        jsonCerca = fncJsonCerca.Executar("E", 1, (int)objCampo.gruporotograma, (int)objCampo.empresarotograma, null, null, objCampo.veiculorotograma, (int)objCampo.sequenciarotograma, null);

                                    // On error the web service is not called, and the failure is
                                    // logged with level 3 against the schedule key.
                                    if (jsonCerca.erro)
                                    {
                                        var mensagem = String.Format("Retorno método \"fnc_rotograma_processar_jsoncercaeletronica\": ") + System.Environment.NewLine + jsonCerca.mensagem;
                                        plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                        plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                    }
                                    else
                                    {
                                        #region Integrar arquivos gerados na integração
                                        // percursotrajeto is POSTed as JSON to the address the "E"
                                        // call returned, the same way as the roteirizador
                                        // documentos.
                                        RestRetorno respostaWs = new RestCliente(jsonCerca.enderecows, HttpVerb.POST, "application/json") { postDados = jsonCerca.percursotrajeto }.MakeRequest(TipoClient.WebService);

                                        // The two failure cases differ only in message text; each
                                        // branch writes both logs itself. The "I" call is skipped
                                        // in either case.
                                        if (respostaWs == null || respostaWs.situacao == SituacaoRetorno.Erro)
                                        {
                                            String mensagem;

                                            if (respostaWs != null && respostaWs.situacao == SituacaoRetorno.Erro)
                                            {
                                                mensagem = String.Format("Processo Abortado! Erro: {0}", respostaWs.descricaoRetorno);
                                                plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                                plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                            }
                                            else
                                            {
                                                mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                                                plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                                plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                            }
                                        }
                                        else
                                        {
                                            // Mode "I" stores the service reply for the same
                                            // rotograma key. Unlike the roteirizador import, no
                                            // trailing false argument is passed.
                                            using (fnc_rotograma_processar_jsoncercaeletronicaFuncao fncJsonCerca = new fnc_rotograma_processar_jsoncercaeletronicaFuncao(pTransacao.getContext()))
                                                jsonCerca = fncJsonCerca.Executar("I", 1, (int)objCampo.gruporotograma, (int)objCampo.empresarotograma, null, null, objCampo.veiculorotograma, (int)objCampo.sequenciarotograma, respostaWs.descricaoRetorno);

                                            // Only a failed import is logged, with the message
                                            // returned by the database function.
                                            if (jsonCerca.erro)
                                            {
                                                var mensagem = String.Format("Retorno método \"fnc_rotograma_processar_jsoncercaeletronica\": ") + System.Environment.NewLine + jsonCerca.mensagem;
                                                plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                                plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                            }
                                        }
                                        #endregion
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // Reached when any of the four rotograma key parts is missing.
                                    // No route step runs, but the status update below still
                                    // happens.
                                    var mensagem = "Processo Abortado! Calculo rotograma não foi possível definir a pk do rotograma.";
                                    plog.GravarLog(Maintenance.Enums.enuTipoLog.DocumentoAutomatico, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, codigorecurso: 200, CodigoGrupoEconomico: retornoFunc.grupo, CodigoEmpresa: retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque, idorigem: pGerarDocAut.sequencia);
                                    plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", mensagem, pGerarDocAut.usuariocodigoemissor, 200, retornoFunc.grupo, retornoFunc.empresa, diferenciadorprogramacaoembarque: retornoFunc.diferenciadorprogramacaoembarque, diferenciadorlog: 0, numeroprogramacaoembarque: retornoFunc.numeroprogramacaoembarque);
                                }
                            }
                            catch (Exception rf)
                            {
                                // The exception goes to the ExceptionController log type and to
                                // the Windows event log source configured on this class. It is
                                // keyed by the request's document fields rather than the schedule,
                                // and no message text is passed.
                                plog.GravarLog(Maintenance.Enums.enuTipoLog.ExceptionController, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", null, null, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero, idorigem: pGerarDocAut.sequencia, log_exception: rf, eventoWindowsLog: EventoWindowsLog, eventoWindowsFonte: EventoWindowsFonte);
                                plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", rf, pGerarDocAut.usuariocodigoemissor, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero);
                            }
                            #endregion

                            #region Controle de Processamento
                            // Runs after the route steps whatever their result. It marks the
                            // request as done with status 7 for gerarprogramacaoembarque.
                            using (gerardocumentoautomaticoRepositorio gerardocRep = new gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                            {
                                // If no row exists for this sequencia, the assignment below
                                // throws. The outer catch then logs it and skips the control-row
                                // deletion.
                                var rep = gerardocRep.Find(pGerarDocAut.sequencia);
                                rep.gerarprogramacaoembarque = 7;
                                // Only the column named in the array is updated, so other fields
                                // of the row are not overwritten. SaveAll then persists the change
                                // through the shared context.
                                gerardocRep.Atualizar(rep, new string[] { nameof(gerardocumentoautomatico.gerarprogramacaoembarque) });
                                gerardocRep.SaveAll();
                            }

                            using (gerardocumentoautomatico_controleemissaoRepositorio controleDocRep = new gerardocumentoautomatico_controleemissaoRepositorio(pTransacao.getContext()))
                            {
                                // The control row is keyed by the request sequencia and 200, the
                                // same code used as the resource in the logs above.
                                var rep = controleDocRep.Find(pGerarDocAut.sequencia, 200);

                                // A missing control row is not an error; deletion is simply
                                // skipped.
                                if (rep != null)
                                {
                                    controleDocRep.Excluir(rep);
                                    controleDocRep.SaveAll();
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures of the main function call, the JSON parse, the status update
                // and the control-row deletion. They are logged with the request's document fields
                // and a level of 2, and the method returns normally.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.ExceptionController, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", null, null, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero, idorigem: pGerarDocAut.sequencia, log_exception: ex, eventoWindowsLog: EventoWindowsLog, eventoWindowsFonte: EventoWindowsFonte);
                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, Maintenance.Enums.enuRotinaEmissaoAutomatica.ExecutarGerarDocumentos, ToString() + ".GerarProgramacaoEmbarqueApartirColeta", ex, pGerarDocAut.usuariocodigoemissor, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero);
            }
        }
        #endregion
    }
}
