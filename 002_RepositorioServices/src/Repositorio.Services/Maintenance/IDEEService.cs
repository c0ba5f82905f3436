/*
 * Loads the configuration of one maintenance service from a parameter store and exposes each value
 * as a public property. The constructor sets the service code and has ConsultaParametro check the
 * maintenance schema. It then makes sure a row for that code exists in the service-management
 * table, calls CarregarParametros, and passes the freshly read first-run flag to
 * AcaoPrimeiraExecucao. CarregarParametros reads each parameter by name, with a default, a
 * description and a format, keyed by CodigoServico, and stores the typed result in the matching
 * property. An optional external DbContext is shared by all these steps, and errors during
 * construction are written to the Windows event log and rethrown.
 */
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Collections.Generic;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Each instance holds one snapshot of the service parameters, replaced in place whenever
    /// CarregarParametros runs again.
    /// </summary>
    public class IDEEService : Enums
    {
        /// <summary>
        /// Key under which the service row and every parameter are looked up; it starts at 0 and is
        /// set at the top of the constructor, before any lookup uses it.
        /// </summary>
        public int CodigoServico = 0;
        /// <summary>
        /// Optional context from the caller; it may be null, and CarregarParametros falls back to
        /// it whenever no context is passed to that call.
        /// </summary>
        private System.Data.Entity.DbContext ctxExterno;

        /// <summary>
        /// pEventoWindowsLog and pEventoWindowsFonte are used only in the catch block, as the log
        /// and source for the error entry; pctxExterno is kept in ctxExterno for the life of the
        /// instance.
        /// </summary>
        public IDEEService(string pEventoWindowsLog, string pEventoWindowsFonte, System.Data.Entity.DbContext pctxExterno = null)
        {
            gerenciamentoservicoRepositorio repGerenciamentoServico;
            try
            {
                ctxExterno = pctxExterno;

                // Must be assigned before the Find below and before CarregarParametros, since both
                // key on it; left at 0 they would look up code 0 instead.
                CodigoServico = (int)enuAplicacaoManutencao.ServicoIDEEService;

                // This instance is used for the schema check and the first-run action only;
                // CarregarParametros builds its own.
                ConsultaParametro consultaParametro = new ConsultaParametro(ctxExterno);

                // Runs before any repository access, so the check happens before the service table
                // is queried.
                consultaParametro.VerificarSchemaManutencao();

                // When the caller gave a context, the repository is built on it so the insert
                // below goes through that same context; otherwise the parameterless constructor is
                // used.
                if (ctxExterno == null)
                    repGerenciamentoServico = new gerenciamentoservicoRepositorio();
                else
                    repGerenciamentoServico = new gerenciamentoservicoRepositorio(ctxExterno);

                // The service is registered only when no row with this code exists, so a later
                // construction skips the insert and leaves the existing row as it is.
                if (repGerenciamentoServico.Find(CodigoServico) == null)
                {
                    repGerenciamentoServico.Adicionar(new gerenciamentoservico()
                    {
                        codigoservico = CodigoServico,
                        descricao = "Serviço para importa documento eletrônico no sistema Dratevio.",
                        nome = "BrabeVio"
                    });
                    // The new row is persisted by SaveAll, which runs only on the branch that
                    // added it.
                    repGerenciamentoServico.SaveAll();
                }

                // Called with no argument, so it reads through ctxExterno; it must come before the
                // next call because primeiraExecucao is assigned only inside CarregarParametros.
                CarregarParametros();

                // Receives the value just loaded; with the default text "true", a parameter that
                // takes its default passes true here.
                consultaParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);

            }
            catch (Exception exp)
            {
                // Each part becomes a string, empty when its source is null; the inner exception
                // is rendered with its own ToString, which includes its type and stack trace.
                string ex = exp.Message == null ? "" : exp.Message.ToString();
                string iex = exp.InnerException == null ? "" : exp.InnerException.ToString();
                string stk = exp.StackTrace == null ? "" : exp.StackTrace.ToString();
                // Reads the "ConnDB" connection string from the application configuration and
                // parses it into key/value pairs so single keys can be removed.
                var connBuilder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString };
                // Both spellings of the password key are removed before the string is logged;
                // DbConnectionStringBuilder matches keys without regard to case, so "Password" or
                // "PWD" are removed as well.
                connBuilder.Remove("password");
                connBuilder.Remove("pwd");
                string conn = connBuilder.ConnectionString;

                // A single Error entry holds the message, inner exception, stack trace and reduced
                // connection string, separated by CRLF.
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, $"Message: {ex};\r\n InnerException: {iex};\r\n StackTrace: {stk};\r\n Conexao: {conn}", System.Diagnostics.EventLogEntryType.Error, null);

                // Rethrown after logging, so construction fails and the caller receives no
                // instance.
                throw exp;
            }
        }

        /// <summary>
        /// Reads every parameter in a fixed order and overwrites the matching properties. pctx,
        /// when given, is used for this call only and is not stored, so a later call without it
        /// goes back to ctxExterno. Being public, it can be called again on a live instance to pick
        /// up changed values.
        /// </summary>
        public void CarregarParametros(System.Data.Entity.DbContext pctx = null)
        {
            ConsultaParametro consultaParametro;
            if (pctx != null)
                consultaParametro = new ConsultaParametro(pctx);
            else
                consultaParametro = new ConsultaParametro(ctxExterno);

            // Each RetornaValor call passes the service code, the field format, the parameter
            // name, a description, the default as text and trailing arguments passed as they are.
            // The cast in front must match the format: Boolean to bool, Integer to int, Varchar to
            // string. This flag is read first because its value goes straight to the next call.
            AtualizarInformacoesServico = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
            // Gets the flag just read together with a list of two parameter names; neither name is
            // among those this method reads.
            consultaParametro.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico, new List<string>() {
                "UrlHomologWSMultiCTe" , "UrlProducaoWSMultiCTe"
            });

            // Debug and SQL default to "false" and error and warning to "true", so with defaults
            // alone only logError and logWarning come out true.
            logDebug = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            logError = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            logWarning = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            logSQL = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            // Uses the same trailing-argument shape as the first parameter, unlike the log flags;
            // its value is what the constructor hands to AcaoPrimeiraExecucao.
            primeiraExecucao = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            // Defaults are given as text and converted according to the format; here "15" becomes
            // the int 15, described as minutes between processing turns.
            TempoPadraoProcessamento = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "15", 0, 2, 0);
            CTeDownLoadXML_AnexarNFe = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "CTeDownLoadXML_AnexarNFe", "Define se no momento que for buscar o xml do cte no ambiente da Unidocs, será solicitado também o xml das nfes vinculadas.", "true", 0, 2, 0);
            MDFeDownLoadXML_AnexarNFe = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "MDFeDownLoadXML_AnexarNFe", "Define se no momento que for buscar o xml do mdfe no ambiente da Unidocs, será solicitado também o xml das nfes vinculadas.", "true", 0, 2, 0);
            // Defaults are 3 tries here and 180 for the wait on the next line, which its
            // description gives in seconds.
            QtdTentativaRetornoConsulta = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QtdTentativaRetornoConsulta", "Define quantas tentativas de obter o resultado da consulta dos xmls no sistema da Unidocs serão efetuadas.", "3", 0, 2, 0);
            TempoNovaTentativaRetornoConsulta = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoNovaTentativaRetornoConsulta", "Define o tempo (em segundos) de espera para uma próxima tentativa de obter o resultado da consulta, por padrão será definido com 180 segundos conforme manual.", "180", 0, 2, 0);
            // Default 10, described as a look-back window from 10 days before up to the current
            // day.
            DiaAnteriorGerarDocumento = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorGerarDocumento", "Por padrão este campo será definido com o valor 10, ou seja serão buscados os registros de 10 dias atrás até o dia atual.", "10", 0, 2, 0);

            // In milliseconds; the default 100000 equals 100 seconds.
            TimeOutClientWebService = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TimeOutClientWebService", "Define o tempo (em milissegundo) do timeout de espera da resposta do consumo do webservice, por padrão está definido em 100000 milisegundos equivalente a 100 segundos.", "100000", 0, 2, 0);

            // Text parameter with a local default address.
            EDIWS_RaizUrl = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);

            // The six endpoint addresses form test and production pairs for three operations; this
            // method loads both members of every pair and chooses neither.
            UrlHomologWSUnidocsAutenticacao = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSUnidocsAutenticacao", "Url do webservice de autenticação no ambiente de homologação da unidocs.", @"http://homolog.unidocs.com.br:8088/ws/WsAutenticacao?wsdl", 0, 2, 0);
            UrlHomologWSUnidocsConsultaDownloadCTe = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSUnidocsConsultaDownloadCTe", "Url do webservice de consulta no ambiente de homologação da unidocs.", @"http://homolog.unidocs.com.br:8088/ws/WsConsultaDownloadCTe?wsdl", 0, 2, 0);
            UrlHomologWSUnidocsConsultaDownloadMDFe = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSUnidocsConsultaDownloadMDFe", "Url do webservice de consulta no ambiente de homologação da unidocs.", @"http://homolog.unidocs.com.br:8088/ws/WsConsultaDownloadMDFe?wsdl", 0, 2, 0);

            UrlProducaoWSUnidocsAutenticacao = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSUnidocsAutenticacao", "Url do webservice de autenticação no ambiente de produção da unidocs.", @"https://unidocs.ambev.com.br/ws/WsAutenticacao?wsdl", 0, 2, 0);
            UrlProducaoWSUnidocsConsultaDownloadCTe = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSUnidocsConsultaDownloadCTe", "Url do webservice de autenticação no ambiente de produção da unidocs.", @"https://unidocs.ambev.com.br/ws/WsConsultaDownloadCTe?wsdl", 0, 2, 0);
            UrlProducaoWSUnidocsConsultaDownloadMDFe = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSUnidocsConsultaDownloadMDFe", "Url do webservice de autenticação no ambiente de produção da unidocs.", @"https://unidocs.ambev.com.br/ws/WsConsultaDownloadMDFe?wsdl", 0, 2, 0);
            // Boolean with default "true"; it is the last parameter in this block read with the
            // three trailing arguments.
            IntegracaoWS_BuscarDocumentoDiaAnterior = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "IntegracaoWS_BuscarDocumentoDiaAnterior", "Integração por webservice, consulta normal buscará documentos do dia anterior até o horário das 12hrs AM.", "true", 0, 2, 0);

            // From here on, parameters are read through an overload whose last argument is a group
            // label; each integration has its own label, enable flag, interval and endpoints, and
            // every call in a group passes the same label.
            TempoPadraoProcessamentoVBLOG = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoVBLOG", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "15", "VBLOG");
            HabilitarIntegracaoVBLOG = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarIntegracaoVBLOG", "Habilita integração com a VBLOG.", "false", "VBLOG");
            // The two last-imported markers are read as strings with default "0"; these calls add
            // a false before the label, which selects another RetornaValor overload.
            UltimaNSUImportadaVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UltimaNSUImportadaVBLOG", "Código do ultimo registro importado.", "0", false, "VBLOG");
            UltimaNSUImportadaVBLOG_CTeCancelado = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UltimaNSUImportadaVBLOG_CTeCancelado", "Código do ultimo registro importado de cancelamento de CTe.", "0", false, "VBLOG");
            UrlProducaoWSCTeAutorizadoVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSCTeAutorizadoVBLOG", "Url do webservice de produção Consulta CTe para VBLOG.", @"http://www.controleembarque.com.br/Centauro/SubContratado/envDocSub/Autorizado", "VBLOG");
            UrlHomologWSCTeAutorizadoVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSCTeAutorizadoVBLOG", "Url do webservice de homologação Consulta CTe para VBLOG.", @"http://homolog.controleembarque.com.br/Centauro/Subcontratado/envDocSub/Autorizado", "VBLOG");
            UrlProducaoWSNFeConsultaVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSNFeConsultaVBLOG", "Url do webservice de produção Consulta NFe para VBLOG.", @"http://www.controleembarque.com.br/Centauro/Subcontratado/envDocSub/NFe", "VBLOG");
            UrlHomologWSNFeConsultaVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSNFeConsultaVBLOG", "Url do webservice de homologação Consulta NFe para VBLOG.", @"http://homolog.controleembarque.com.br/Centauro/Subcontratado/envDocSub/NFe", "VBLOG");
            UrlProducaoWSCTeUploadVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSCTeUploadVBLOG", "Url do webservice de produção Upload CTe para VBLOG.", @"http://www.controleembarque.com.br/Centauro/Subcontratado/envDocSub/Upload/CTe", "VBLOG");
            UrlHomologWSCTeUploadVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSCTeUploadVBLOG", "Url do webservice de homologação Upload CTe para VBLOG.", @"http://homolog.controleembarque.com.br/Centauro/Subcontratado/envDocSub/Upload/CTe", "VBLOG");
            UrlProducaoWSCTeCanceladoVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSCTeCanceladoVBLOG", "Url do webservice de produção CTe cancelado para VBLOG.", @"http://www.controleembarque.com.br/Centauro/SubContratado/envDocSub/Cancelado", "VBLOG");
            UrlHomologWSCTeCanceladoVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologWSCTeCanceladoVBLOG", "Url do webservice de homologação CTe cancelado para VBLOG.", @"http://homolog.controleembarque.com.br/Centauro/SubContratado/envDocSub/Cancelado", "VBLOG");
            // User and token default to empty text, so they stay empty until they are set in the
            // store.
            AutenticacaoUsuarioVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "AutenticacaoUsuarioVBLOG", "Usuário para autenticação no webservice da VBLOG.", "", "VBLOG");
            AutenticacaoTokenVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "AutenticacaoTokenVBLOG", "Token para autenticação no webservice da VBLOG.", "", "VBLOG");
            // The environment is chosen by text, and the default is "producao".
            AmbienteIntegracaoVBLOG = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "AmbienteIntegracaoVBLOG", "Ambiente de integração para VBLOG producao ou homologacao.", "producao", "VBLOG");
            // Default 30 days of tolerance, counted back from the current day as its description
            // states.
            DiaAnteriorToleranciaUploadCTe = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorToleranciaUploadCTe", "Quantidade de dias para tolerância, serão buscados os registros de acordo com o valor desde campo até o dia atual.", "30", "VBLOG");
            // Group, company and branch codes each default to 1 and tell where imported xml rows
            // are filed, per their descriptions.
            GrupoImportacaoXmlVBLOG = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "GrupoImportacaoXmlVBLOG", "Código do grupo para inclusão do xml na tabela xmldocumentoeletronico.", "1", "VBLOG");
            EmpresaImportacaoXmlVBLOG = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "EmpresaImportacaoXmlVBLOG", "Código da empresa para inclusão do xml na tabela xmldocumentoeletronico.", "1", "VBLOG");
            FilialImportacaoXmlVBLOG = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "FilialImportacaoXmlVBLOG", "Código da filial para inclusão do xml na tabela xmldocumentoeletronico.", "1", "VBLOG");
            HabilitarGravarXmlVBLOG = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarGravarXmlVBLOG", "Habiliar a gravação do envio e retornos do webservice.", "false", "VBLOG");
            // The only call in this group that passes true before the label; it has the same
            // 100000 ms (100 s) default as the general timeout.
            TimeOutClientWebServiceVBLOG = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TimeOutClientWebServiceVBLOG", "Define o tempo (em milissegundo) do timeout de espera da resposta do consumo do webservice, por padrão está definido em 100000 milisegundos equivalente a 100 segundos.", "100000", true, "VBLOG");

            // Next group: the enable flag defaults to "false", so with defaults alone this
            // integration stays off.
            HabilitarIntegracaoMedicinaSegurancaSenior = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarIntegracaoMedicinaSegurancaSenior", "Habilita integração com o Sistema Medicina e Segurança Senior.", "false", "MedicinaSegurancaSenior");
            UrlProducaoWSResultadoExamesSincrono = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlProducaoWSResultadoExamesSincrono", "Url do webservice de produção resultado exames síncrono.", "http://example.com/g5-senior-services/sm_Synccom_senior_g5_rh_sm_ResultadosExames", "MedicinaSegurancaSenior");
            // The test-side address defaults to empty text, while the production side has an
            // address as its default.
            UrlHomologacaoWSResultadoExamesSincrono = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlHomologacaoWSResultadoExamesSincrono", "Url do webservice de homologação resultado exames síncrono.", "", "MedicinaSegurancaSenior");
            // Chooses between the two addresses above by text, with "producao" as the default.
            AmbienteIntegracaoWSSenior = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "AmbienteIntegracaoWSSenior", "Ambiente de integração para wssenior producao ou homologacao.", "producao", "MedicinaSegurancaSenior");
            TempoPadraoProcessamentoMedicinaSegurancaSenior = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoMedicinaSegurancaSenior", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10", "MedicinaSegurancaSenior");
            UsuarioIntegracaoMedicinaSegurancaSenior = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UsuarioIntegracaoMedicinaSegurancaSenior", "Usuário para autenticação no webservice do Sistema Medicina e Segurança Senior.", "", "MedicinaSegurancaSenior");
            SenhaIntegracaoMedicinaSegurancaSenior = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "SenhaIntegracaoMedicinaSegurancaSenior", "Senha para autenticação no webservice do Sistema Medicina e Segurança Senior.", "", "MedicinaSegurancaSenior");

            // Reload interval in minutes, default 5; it is read with the three trailing arguments
            // like the general parameters, not with a group label.
            TempoPadraoParametrosRecarregar = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);

            // Next group: enable flag off by default, interval default 10 minutes, an access token
            // that defaults to empty text, and two endpoint addresses.
            HabilitarIntegracaoCYVELOR = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarIntegracaoCYVELOR", "Habilita integração de pedido com a CYVELOR.", "false", "CYVELOR");
            TempoPadraoProcessamentoCYVELOR = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoCYVELOR", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10", "CYVELOR");
            TokenIntegracaoCYVELOR = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "TokenIntegracaoCYVELOR", "TOKEN de acesso ao webservice de integração CYVELOR.", "", "CYVELOR");
            UrlCYVELORGetPedidos = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlCYVELORGetPedidos", "Url do webservice de integração CYVELOR GET Pedidos.", @"http://portal.cyvelor.com/api/order/all", "CYVELOR");
            UrlCYVELORPostProcessarFila = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlCYVELORPostProcessarFila", "Url do webservice de integração CYVELOR POST Processar Fila.", @"http://portal.cyvelor.com/api/order", "CYVELOR");

            // Last group: enable flag, two endpoint addresses and an interval, followed by four
            // more addresses after the user code.
            HabilitarIntegracaoEvneRa = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarIntegracaoEvneRa", "Habilita a integração com a Evnera/Lebes.", "False", "IntegracaoEvneRa");
            URLWSEvneRaColeta = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLWSEvneRaColeta", "Url do webservice de integração da Evnera/Lebes para envio das coletas.", "", "IntegracaoEvneRa");
            URLWSEvneRaProgramacaoEmbarque = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLWSEvneRaProgramacaoEmbarque", "Url do webservice de integração da Evnera/Lebes para envio das Programações de Embarque.", "", "IntegracaoEvneRa");

            TempoPadraoProcessamentoEvneRa = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoEvneRa", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10", "IntegracaoEvneRa");
            // The user is an Integer code with default 0, unlike the text user names in the other
            // groups.
            UsuarioIntegracaoEvneRa = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "UsuarioIntegracaoEvneRa", "Código do usuário que vai ser utilizado para fazer a integração.", "0", "IntegracaoEvneRa");

            // Four more endpoint addresses for this group, all defaulting to empty text.
            URLWSEvneRaMotorista = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLWSEvneRaMotorista", "Url do webservice de integração da Evnera/Lebes para envio dos cadastros de motoristas.", "", "IntegracaoEvneRa");
            URLWSEvneRaEmbarcador = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLWSEvneRaEmbarcador", "Url do webservice de integração da Evnera/Lebes para envio dos cadastros de embarcadores.", "", "IntegracaoEvneRa");
            URLWSEvneRaTransportadora = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLWSEvneRaTransportadora", "Url do webservice de integração da Evnera/Lebes para envio dos cadastros de transportadora.", "", "IntegracaoEvneRa");
            URLWSEvneRaVeiculo = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLWSEvneRaVeiculo", "Url do webservice de integração da Evnera/Lebes para envio das veículos.", "", "IntegracaoEvneRa");
        }

        #region Propriedades

        /// <summary>
        /// Every property in this region is assigned by CarregarParametros. Because the constructor
        /// calls it before returning, a constructed instance has them all set, and the public
        /// setters let callers override a value until the next reload.
        /// </summary>
        public bool logDebug { get; set; }

        public bool logError { get; set; }

        public bool logWarning { get; set; }

        public bool logSQL { get; set; }

        /// <summary>
        /// Read by the constructor right after loading and passed to AcaoPrimeiraExecucao.
        /// </summary>
        public bool primeiraExecucao { get; set; }

        /// <summary>
        /// General processing settings: the interval is in minutes, the retry wait in seconds and
        /// the look-back in days, as their parameter descriptions state.
        /// </summary>
        public int TempoPadraoProcessamento { get; set; }
        public bool CTeDownLoadXML_AnexarNFe { get; set; }
        public bool MDFeDownLoadXML_AnexarNFe { get; set; }
        public int QtdTentativaRetornoConsulta { get; set; }
        public int TempoNovaTentativaRetornoConsulta { get; set; }
        public int DiaAnteriorGerarDocumento { get; set; }


        /// <summary>
        /// In milliseconds; the default 100000 is 100 seconds.
        /// </summary>
        public int TimeOutClientWebService { get; set; }

        public string EDIWS_RaizUrl { get; set; }

        /// <summary>
        /// Three test addresses followed by the three matching production addresses; both sets are
        /// reloaded on every call.
        /// </summary>
        public string UrlHomologWSUnidocsAutenticacao { get; set; }
        public string UrlHomologWSUnidocsConsultaDownloadCTe { get; set; }
        public string UrlHomologWSUnidocsConsultaDownloadMDFe { get; set; }
        public string UrlProducaoWSUnidocsAutenticacao { get; set; }
        public string UrlProducaoWSUnidocsConsultaDownloadCTe { get; set; }
        public string UrlProducaoWSUnidocsConsultaDownloadMDFe { get; set; }
        public bool IntegracaoWS_BuscarDocumentoDiaAnterior { get; set; }

        /// <summary>
        /// Properties of the first labelled group, in the order they are read.
        /// </summary>
        public int TempoPadraoProcessamentoVBLOG { get; set; }
        public bool HabilitarIntegracaoVBLOG { get; set; }
        public string UltimaNSUImportadaVBLOG { get; set; }
        public string UltimaNSUImportadaVBLOG_CTeCancelado { get; set; }
        public string UrlProducaoWSCTeAutorizadoVBLOG { get; set; }
        public string UrlHomologWSCTeAutorizadoVBLOG { get; set; }
        public string UrlProducaoWSNFeConsultaVBLOG { get; set; }
        public string UrlHomologWSNFeConsultaVBLOG { get; set; }
        public string UrlProducaoWSCTeUploadVBLOG { get; set; }
        public string UrlHomologWSCTeUploadVBLOG { get; set; }
        public string UrlProducaoWSCTeCanceladoVBLOG { get; set; }
        public string UrlHomologWSCTeCanceladoVBLOG { get; set; }
        public string AutenticacaoUsuarioVBLOG { get; set; }
        public string AutenticacaoTokenVBLOG { get; set; }
        public string AmbienteIntegracaoVBLOG { get; set; }
        public int DiaAnteriorToleranciaUploadCTe { get; set; }
        public int GrupoImportacaoXmlVBLOG { get; set; }
        public int EmpresaImportacaoXmlVBLOG { get; set; }
        public int FilialImportacaoXmlVBLOG { get; set; }
        public bool HabilitarGravarXmlVBLOG { get; set; }
        public int TimeOutClientWebServiceVBLOG { get; set; }

        /// <summary>
        /// Properties of the second labelled group; the password is loaded as a plain text
        /// parameter like the rest.
        /// </summary>
        public bool HabilitarIntegracaoMedicinaSegurancaSenior { get; set; }
        public string UrlProducaoWSResultadoExamesSincrono { get; set; }
        public string UrlHomologacaoWSResultadoExamesSincrono { get; set; }
        public string AmbienteIntegracaoWSSenior { get; set; }
        public int TempoPadraoProcessamentoMedicinaSegurancaSenior { get; set; }
        public string UsuarioIntegracaoMedicinaSegurancaSenior { get; set; }
        public string SenhaIntegracaoMedicinaSegurancaSenior { get; set; }
        /// <summary>
        /// Reload interval in minutes; nothing in this class schedules a reload on its own.
        /// </summary>
        public int TempoPadraoParametrosRecarregar { get; set; }
        /// <summary>
        /// Read before every other parameter and passed to SetAtualizarInformacoesServico.
        /// </summary>
        public bool AtualizarInformacoesServico { get; set; }

        /// <summary>
        /// Properties of the third labelled group.
        /// </summary>
        public bool HabilitarIntegracaoCYVELOR { get; set; }
        public int TempoPadraoProcessamentoCYVELOR { get; set; }
        public string TokenIntegracaoCYVELOR { get; set; }
        public string UrlCYVELORGetPedidos { get; set; }
        public string UrlCYVELORPostProcessarFila { get; set; }

        /// <summary>
        /// Properties of the last labelled group; UsuarioIntegracaoEvneRa is the only user value
        /// stored as an int.
        /// </summary>
        public bool HabilitarIntegracaoEvneRa { get; set; }
        public string URLWSEvneRaColeta { get; set; }
        public string URLWSEvneRaProgramacaoEmbarque { get; set; }
        public int TempoPadraoProcessamentoEvneRa { get; set; }
        public int UsuarioIntegracaoEvneRa { get; set; }
        public string URLWSEvneRaMotorista { get; set; }
        public string URLWSEvneRaEmbarcador { get; set; }
        public string URLWSEvneRaTransportadora { get; set; }
        public string URLWSEvneRaVeiculo { get; set; }

        #endregion
    }
}
