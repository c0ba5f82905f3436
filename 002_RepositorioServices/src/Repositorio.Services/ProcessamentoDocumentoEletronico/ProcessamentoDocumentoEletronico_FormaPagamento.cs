/*
 * Pulls twenty sets of auxiliary reference data for one group, company and risk-manager id through
 * one SOAP web-service client, then marks the import as done in two database records. Each import
 * call sits in its own try/catch, so a failing or throwing call is logged and the next call still
 * runs; nothing stops the sequence early. A reply whose SituacaoEnvio equals Item2 is logged at
 * Debug with the service's message, while an exception is logged at Error with the endpoint URL
 * and the Windows event log settings. After the client is disposed, the configuration row
 * pIdConfiguracao gets importardadosauxiliares set to 2 and the parameter
 * "processarDadosAuxiliaresGerenciadoraRisco" of service code 14 is set to "false". Both updates
 * run whatever the imports returned, because no outcome from the calls is carried past the using
 * block.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Windows.Forms;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using DrateVio.Helpers;
using System.Web.Services;
using System.Web.Script.Services;
using System.Security.Principal;
using System.Drawing.Imaging;
using System.Xml.Xsl;
using WS = global::Services.WS;


namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Realiza a importação dos dados auxiliares da gerenciadora
        /// </summary>
        private void Processar(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, int pIdConfiguracao, Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            // One client instance serves all twenty imports below and is disposed at the end of
            // this using block, before the database updates start.
            using (WS.SolriRa.SolriRa ws = new WS.SolriRa.SolriRa())
            {
                // On a generated .asmx proxy Timeout is in milliseconds, so 1500000 allows 1500
                // seconds (25 minutes). Set once here, it applies to each of the twenty calls
                // separately, not to the sequence as a whole.
                ws.Timeout = 1500000;
                // The relative path is appended with no separator, so cUrlWebService must already
                // end with a slash. A base ending in "/app/" gives
                // ".../app/DrateVio/EDIWS/SolriRa.asmx", while a base ending in "/app" would give
                // ".../appDrateVio/EDIWS/SolriRa.asmx".
                ws.Url = cUrlWebService + "DrateVio/EDIWS/SolriRa.asmx";

                // Built once, after the URL is final, and used as the message of every Error entry
                // in the catch blocks, so an exception log shows which endpoint was called. The
                // trailing comma is part of the text.
                string msgLogUrlWS = $"Url WebService: {ws.Url},";
                //Cidades
                try
                {
                    // Every import call takes the same three identifiers and nothing else, and the
                    // reply is read only for SituacaoEnvio and Mensagem. If the call returns null,
                    // reading SituacaoEnvio throws, and the catch below logs that as an Error like
                    // a transport failure.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarCidades(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    // Only Item2 leads to a log entry here. Any other SituacaoEnvio value passes
                    // silently, with no success entry written.
                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        // String.Format places the service's Mensagem after the fixed text,
                        // leaving a trailing space. A null Mensagem is formatted as an empty
                        // string.
                        string msgLog = String.Format("Ocorreu um erro ao importar as Cidades: {0} ", retWS.Mensagem);
                        // A reported failure is logged at Debug rather than Error and without the
                        // Windows event log arguments. The source label is the prefix
                        // ProcessarDadosAuxiliares_ plus the service method name, not the name of
                        // this method, which matters when searching the log.
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarCidades", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    // The exception is swallowed after logging, which lets the remaining imports
                    // run. The message is only the URL text, while the exception itself travels in
                    // pException. EventoWindowsLog and EventoWindowsFonte are passed here but not
                    // on the Debug path above.
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarCidades", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Cores
                try
                {
                    // Cores runs even when the city import failed or threw, because the previous
                    // try/catch has already absorbed the error. The same holds for every block
                    // down to Apólice.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarCores(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        // Each block's message text has its own wording and casing, for example
                        // "Cores" here and "marcas" below. A search for one failure is therefore
                        // more reliable on the source label than on the message.
                        string msgLog = String.Format("Ocorreu um erro ao importar Cores: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarCores", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarCores", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Empresas rastreamento
                try
                {
                    // This and the remaining seventeen blocks repeat the same pattern: a different
                    // service method, message and label. An import added here needs all three set
                    // together, plus its own try/catch, to keep its failures from stopping the
                    // others.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarEmpresasRastreamento(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar empresas rastreamento: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarEmpresasRastreamento", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarEmpresasRastreamento", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Marcas
                try
                {
                    // Marcas is called before Modelos in this fixed order. The code does not check
                    // that the first succeeded before starting the second.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarMarcas(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar marcas: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarMarcas", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarMarcas", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Modelos
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarModelos(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar modelos: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarModelos", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarModelos", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Orgão emissor RG
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarOrgaoEmissorRG(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar orgão emissor RG: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarOrgaoEmissorRG", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarOrgaoEmissorRG", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Países
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarPaises(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar países: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarPaises", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarPaises", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Produtos
                try
                {
                    // The calls run one after another on the same client. With the timeout set
                    // above, a run where every call hangs could take up to twenty times 25
                    // minutes, that is 500 minutes, before the database updates are reached.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarProdutos(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar produtos: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarProdutos", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarProdutos", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Rotas
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarRotas(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar rotas: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarRotas", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarRotas", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Tipo carroceria
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarTipoCarroceria(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar tipo carroceria: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoCarroceria", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoCarroceria", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Tipos veículos
                try
                {
                    // The message says "tipo veiculo" while the method and label use
                    // ImportarTiposVeiculos, so the label is the key to match when tracing this
                    // failure.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarTiposVeiculos(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar tipo veiculo: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTiposVeiculos", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTiposVeiculos", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //UF
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarUF(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar UF: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarUF", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarUF", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Estado civil
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarEstadoCivil(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar estado civil: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarEstadoCivil", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarEstadoCivil", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Tipo endereço
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarTipoEndereco(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar tipo endereço: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoEndereco", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoEndereco", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Situação residência
                try
                {
                    // The method is ImportarTipoSituacaoResidencia while the message reads
                    // "situação residencia". As above, the label is the exact name.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarTipoSituacaoResidencia(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar situação residencia: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoSituacaoResidencia", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoSituacaoResidencia", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Tipo relacionamento
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarTipoRelacionamento(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar tipo relacionamento: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoRelacionamento", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoRelacionamento", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Filiais
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarFiliais(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar filiais: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarFiliais", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarFiliais", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Perfil segurança
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarPerfilSeguranca(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar perfil segurança: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarPerfilSeguranca", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarPerfilSeguranca", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Tipo operação
                try
                {
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarTipoOperacao(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar tipo operação: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoOperacao", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarTipoOperacao", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }

                //Apólice
                try
                {
                    // Apólice is the last call. Once it returns or throws, the using block ends
                    // and the client is disposed before the configuration update below.
                    WS.SolriRa.RetornoWSDrateVio retWS = ws.ImportarApolice(pGrupo, pEmpresa, pIdGerenciadoraRisco);

                    if (retWS.SituacaoEnvio == WS.SolriRa.SituacaoEnvio.Item2)
                    {
                        string msgLog = String.Format("Ocorreu um erro ao importar apolice: {0} ", retWS.Mensagem);
                        plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarApolice", msgLog, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco);
                    }
                }
                catch (Exception err)
                {
                    plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarDadosAuxiliares_ImportarApolice", msgLogUrlWS, pGrupo: pGrupo, pEmpresa: pEmpresa, pIdGerenciadoraRisco: pIdGerenciadoraRisco, pException: err, pEventoWindowsLog: EventoWindowsLog, pEventoWindowsFonte: EventoWindowsFonte);
                }
            }

            #region Atualiza configuração de importação de dados auxiliares
            // This repository is built from plog.GravaLog, not from pTransacao's context as the
            // parameter repository below is. The two writes therefore go through separate
            // repositories, each with its own SaveAll call.
            using (Repositorio.DAL.Repositorios.gerenciadoraRisco_ConfiguracaoRepositorio rConfiguracao = new Repositorio.DAL.Repositorios.gerenciadoraRisco_ConfiguracaoRepositorio(plog.GravaLog))
            {
                // When Find gives null for pIdConfiguracao, the update is skipped and no log entry
                // is written.
                var cConfiguracao = rConfiguracao.Find(pIdConfiguracao);
                if (cConfiguracao != null)
                {
                    // The value 2 is written whether all twenty imports succeeded or not, because
                    // no result from the calls reaches this point.
                    cConfiguracao.importardadosauxiliares = 2;
                    // Only importardadosauxiliares is listed in CamposAtualizar. Using nameof
                    // keeps that list in step if the property is renamed.
                    rConfiguracao.Atualizar(cConfiguracao, CamposAtualizar: new string[] { nameof(cConfiguracao.importardadosauxiliares) });
                    // Nothing here is inside a try/catch. An exception from Find, Atualizar or
                    // SaveAll therefore leaves this method, and the parameter reset below is not
                    // reached.
                    rConfiguracao.SaveAll();
                }
            }
            #endregion

            // Works on the context obtained from pTransacao rather than creating a context of its
            // own.
            using (Repositorio.DAL.Repositorios.gerenciamentoservico_parametroRepositorio rServicoDado = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
            {
                // The filter uses only service code 14 and the parameter name, not pGrupo,
                // pEmpresa or pIdGerenciadoraRisco, so this run resets a flag that is not scoped
                // to the current risk manager. If several rows match, FirstOrDefault picks one and
                // only that row is updated.
                var Parametro = rServicoDado.Get(x => x.codigoservico == 14 && x.nomeparametro == "processarDadosAuxiliaresGerenciadoraRisco").FirstOrDefault();

                // When no row matches, nothing is reset and nothing is logged.
                if (Parametro != null)
                {
                    // valorparametro holds text, and the value written is the lowercase word
                    // "false", not a boolean.
                    Parametro.valorparametro = "false";
                    // Only valorparametro is listed for update, so the name and service code of
                    // the row stay as they are.
                    rServicoDado.Atualizar(Parametro, CamposAtualizar: new string[] { nameof(Parametro.valorparametro) });
                    // This SaveAll comes after the configuration's SaveAll has already been
                    // called. If this one fails, the configuration update has already been
                    // submitted while the parameter keeps its old value.
                    rServicoDado.SaveAll();
                }
            }
        }
    }
}
