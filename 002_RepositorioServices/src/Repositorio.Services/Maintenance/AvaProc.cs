/*
 * Sets up the AvaProc service (code 20). The constructor makes sure the maintenance schema exists,
 * registers the service row in gerenciamentoservico if it is absent, loads every configuration
 * parameter into the public properties, and then runs the first-execution action with the loaded
 * flag. CarregarParametros reads each value through ConsultaParametro and casts the returned
 * object to the property's type. It can be called again with another context to refresh the
 * properties. BuscarParametro reads one parameter of any service inside a given transaction and
 * leaves the properties unchanged. Any failure in the constructor is written to the Windows event
 * log and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using Repositorio.Services;
using System.Web.UI;
using System.Data.Entity;
using Repositorio.DAL.Contexto;
using Repositorio.Util;
using Repositorio.Entidades;
using System.Configuration;
using Repositorio.DAL.Repositorios;
using System.IO;
using System.Data.Common;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Dynamic;
using System.Linq.Expressions;
using System.Data.SqlClient;
using Repositorio.Entidades.Repositorios;



namespace Repositorio.Services.Maintenance
{
    public class AvaProc : Enums
    {
        #region Parametros

        /// <summary>
        /// Every property in this region is filled by CarregarParametros. Until that runs, each
        /// keeps its type default (false, 0 or null); the constructor runs it before returning.
        /// </summary>
        public Boolean logDebug { get; set; }
        public Boolean logError { get; set; }
        public Boolean logWarning { get; set; }
        public Boolean logSQL { get; set; }
        /// <summary>
        /// The constructor reads this before calling AcaoPrimeiraExecucao, so that action gets the
        /// value stored for the service, not the default false.
        /// </summary>
        public Boolean primeiraExecucao { get; set; }
        /// <summary>
        /// Minutes between processing turns, according to its parameter description; the default
        /// passed is "1".
        /// </summary>
        public Int32 TempoPadraoProcessamento { get; set; }
        /// <summary>
        /// Days to look back. For example, the default 30 covers the last 30 days up to today, as
        /// its parameter description states.
        /// </summary>
        public Int32 DiaAnteriorGerarFila { get; set; }

        /// <summary>
        /// According to its parameter description, 0 means all available documents are returned in
        /// each query.
        /// </summary>
        public Int32 QuantidadeRegistroConsultaDocumento { get; set; }
        public String EmailRetorno { get; set; }

        /// <summary>
        /// Its description says false uses the templates in the service's install folder and true
        /// uses one path parameter per template. The template paths below are still loaded whatever
        /// this value is.
        /// </summary>
        public Boolean DrateVioArquivoEspecificarCaminho { get; set; }
        public String DrateVioArquivoModeloCTe { get; set; }
        public String DrateVioArquivoModeloNFe { get; set; }
        public String DrateVioArquivoModeloNFSe { get; set; }
        public String DrateVioArquivoModeloMDFe { get; set; }
        public String DrateVioArquivoModeloCancelamentoCTe { get; set; }
        public String DrateVioArquivoModeloCancelamentoNFe { get; set; }
        public String DrateVioArquivoModeloCancelamentoNFSe { get; set; }
        public String DrateVioArquivoModeloCancelamentoMDFe { get; set; }
        public String DrateVioArquivoModeloEventoNFe { get; set; }
        public String DrateVioArquivoModeloEventoCTe { get; set; }
        public String DrateVioArquivoModeloFatura { get; set; }
        public String DrateVioCaminhoSistema { get; set; }
        public String AvaWebRPT_Url { get; set; }
        /// <summary>
        /// According to its description, true sends the report path to the web service and false
        /// sends the file as a byte array.
        /// </summary>
        public Boolean AvaWebRPT_UtilizarCaminhoRPT { get; set; }
        public String EDIWS_RaizUrl { get; set; }
        public Boolean exportaViaAvaExportacao { get; set; }
        /// <summary>
        /// Minutes between parameter reloads; the default passed is "5".
        /// </summary>
        public Int32 TempoPadraoParametrosRecarregar { get; set; }
        public Boolean AtualizarInformacoesServico { get; set; }
        public Boolean UtilizarParametroDratevioI { get; set; }

        #endregion

        /// <summary>
        /// Key for the gerenciamentoservico row and for every parameter read in CarregarParametros.
        /// The constructor sets it to 20 again, so changing only this initializer has no effect.
        /// </summary>
        public Int32 CodigoServico = 20; // Código do serviço, deve estar em banco para funcionar.

        /// <summary>
        /// May be null. Then the repository is built with its parameterless constructor and
        /// ConsultaParametro receives null. CarregarParametros uses it whenever it is called
        /// without a context.
        /// </summary>
        private DbContext ctxExterno; // Contexto externo utilizado quando existir validação de criação do schema de manutenção.

        /// <summary>
        /// Inicializa a execução do serviço.
        /// </summary>
        /// <param name="pEventoWindowsLog">Log de eventos do windows onde serão registradas as mensagens.</param>
        /// <param name="pEventoWindowsFonte">Nome da fonte do log de eventos do windows que será criada caso não exista.</param>
        /// <param name="pctxExterno">Contexto opcional para execução dos comandos.</param>
        public AvaProc(String pEventoWindowsLog, String pEventoWindowsFonte, System.Data.Entity.DbContext pctxExterno = null)
        {
            gerenciamentoservicoRepositorio repGerenciamentoservicoRepositorio = null;
            try
            {
                this.ctxExterno = pctxExterno;
                this.CodigoServico = 20;

                ConsultaParametro cp = new ConsultaParametro(this.ctxExterno);
                cp.VerificarSchemaManutencao(); // Evitar erros caso o schema de manutenção ainda não exista.

                // Without an external context the repository uses its parameterless constructor.
                // Otherwise it shares ctxExterno, so the insert below goes through the caller's
                // context.
                if (ctxExterno == null)
                {
                    repGerenciamentoservicoRepositorio = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    repGerenciamentoservicoRepositorio = new gerenciamentoservicoRepositorio(ctxExterno);
                }

                // The service is registered only when Find returns no row for code 20, so repeated
                // starts do not add it again.
                if (repGerenciamentoservicoRepositorio.Find(this.CodigoServico) == null)
                {
                    repGerenciamentoservicoRepositorio.Adicionar(new gerenciamentoservico()
                    {
                        codigoservico = this.CodigoServico,
                        descricao = "Serviço para gerar fila de e-mail.",
                        nome = "AvaProc"
                    });

                    // The new row is saved before any parameter is read for the service.
                    repGerenciamentoservicoRepositorio.SaveAll();
                }

                // No context is passed here, so ctxExterno is used. This must come before the next
                // line, because primeiraExecucao only gets its stored value inside
                // CarregarParametros.
                this.CarregarParametros();
                cp.AcaoPrimeiraExecucao(this.CodigoServico, primeiraExecucao);
            }
            catch (System.Exception ex)
            {
                // Each part falls back to an empty string, so the formatted message never gets a
                // null.
                String Mensagem = ex.Message == null ? "" : ex.Message.ToString();
                String InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                String StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // The connection string is parsed into key/value pairs so the password can be
                // dropped before logging. Both the "Password" and "Pwd" spellings are removed, and
                // Remove leaves the string unchanged when a key is absent.
                DbConnectionStringBuilder ConexaoBuilder = new DbConnectionStringBuilder() { ConnectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString };
                ConexaoBuilder.Remove("Password");
                ConexaoBuilder.Remove("Pwd");
                String Conexao = ConexaoBuilder.ConnectionString;

                // One Error entry holds the message, the inner exception, the stack trace and the
                // reduced connection string.
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Mensagem, InnerException, StackTrace, Conexao), EventLogEntryType.Error);
                // The exception is rethrown, so construction fails after the event has been
                // written.
                throw ex;
            }

        }
                
        /// <summary>
        /// Busca um determinado valor de parâmetro.
        /// </summary>
        /// <param name="pServico">Serviço no qual o parâmetro está definido.</param>
        /// <param name="pFormatoCampo">Formato do campo que será retornado.</param>
        /// <param name="pNomeParametro">Nome do parâmetro a ser buscado.</param>
        /// <param name="pValorPadrao">Valor padrão quando o parâmetro não foi encontrado.</param>
        /// <returns></returns>
        public object BuscarParametro(Transacao pTransacao, enuCodigoServico pServico, enuFormatoCampo pFormatoCampo, String pNomeParametro, String pValorPadrao = null)
        {
            // Uses the transaction's context, not ctxExterno, and uses the enum value cast to int
            // as the service code, so parameters of other services can be read. The caller must
            // cast the returned object to match pFormatoCampo.
            ConsultaParametro cp = new ConsultaParametro(pTransacao.getContext());
            return cp.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }

        /// <summary>
        /// Reads all parameters of CodigoServico into the properties. pctx, when given, is used for
        /// this call only and is not stored; otherwise ctxExterno is used.
        /// </summary>
        public void CarregarParametros(System.Data.Entity.DbContext pctx = null)
        {
            ConsultaParametro cp;
            
            if (pctx != null)
            {
                cp = new ConsultaParametro(pctx);
            }
            else
            {
                cp = new ConsultaParametro(this.ctxExterno);
            }

            // This is read and passed to SetAtualizarInformacoesServico before the other
            // parameters. Every later RetornaValor call on this same cp therefore runs with the
            // setting already applied.
            this.AtualizarInformacoesServico = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
            cp.SetAtualizarInformacoesServico(this.CodigoServico, this.AtualizarInformacoesServico);

            // Each cast unboxes the returned object, and a value of another type throws
            // InvalidCastException. The format argument must match the cast: Boolean with Boolean,
            // Integer with Int32, Varchar with String.
            this.logDebug = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            this.logError = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            this.logWarning = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            this.logSQL = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            this.primeiraExecucao = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            this.TempoPadraoProcessamento = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "1", 0, 2, 0);
            // The value after the description, "30" here, is the one the description names as the
            // default.
            this.DiaAnteriorGerarFila = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorGerarFila", "Por padrão este campo será definido com o valor 30, ou seja serão buscados os registros dos ultimos 30 dias anteriores até o dia atual.", "30", 0, 2, 0);
            this.QuantidadeRegistroConsultaDocumento = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "QuantidadeRegistroConsultaDocumento", "Quantidade de registros que serão retornados em cada consulta por documentos (0 - Todos documentos disponíveis).", "0", 0, 2, 0);
            // Both the description and the default passed are empty strings.
            this.EmailRetorno = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "EmailRetorno", "", "", 0, 2, 0);

            // These template calls pass the string "Modelo Email" where the other calls pass
            // numbers; the system path below passes "Dratevio".
            this.DrateVioArquivoEspecificarCaminho = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "DrateVioArquivoEspecificarCaminho", "Quando possuir o valor false utilizada modelos instalados no caminho de instalação do serviço AvaProc, caso igual a true utiliza parâmetros com a especificação do caminho individualmente.", "false", "Modelo Email", 0);
            // The default is built with Path.Combine from the application base directory. For
            // example, a base of <base>\ gives <base>\mail\ct-e.html. The backslash inside the
            // relative part is written into the string literally.
            this.DrateVioArquivoModeloCTe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloCTe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\ct-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloNFe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloNFe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\nf-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloNFSe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloNFSe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\nfs-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloMDFe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloMDFe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\mdf-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloCancelamentoCTe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloCancelamentoCTe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\canc_ct-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloCancelamentoNFe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloCancelamentoNFe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\canc_nf-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloCancelamentoNFSe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloCancelamentoNFSe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\canc_nfs-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloCancelamentoMDFe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloCancelamentoMDFe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\canc_mdf-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloEventoNFe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloEventoNFe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\evento_nf-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloEventoCTe = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloEventoCTe", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\evento_ct-e.html"), "Modelo Email", 0);
            this.DrateVioArquivoModeloFatura = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioArquivoModeloFatura", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail\\fatura.html"), "Modelo Email", 0);
            // The default is empty, so the property stays an empty string until a value is stored
            // for it.
            this.DrateVioCaminhoSistema = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "DrateVioCaminhoSistema", "Local onde está instalado o sistema Dratevio.", "", "Dratevio", 0);
            this.AvaWebRPT_Url = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "AvaWebRPT_Url", "Url do WS AvaWebRPT.", "http://localhost/dratevio/ediws/WebRPT.asmx", 0, 2, 0);
            this.AvaWebRPT_UtilizarCaminhoRPT = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "AvaWebRPT_UtilizarCaminhoRPT", "Opção referente a geração do pdf, caso verdadeira envia o caminho do rpt para o WS, senão envia o arquivo como array de bytes.", "true", 0, 2, 0);
            this.EDIWS_RaizUrl = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);
            this.exportaViaAvaExportacao = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "exportaViaAvaExportacao", "Exportar utilizando o avaexportação ou o avamail.", "FALSE", 0, 2, 0);
            this.TempoPadraoParametrosRecarregar = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);
            this.UtilizarParametroDratevioI = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "UtilizarParametroDratevioI", "Quando ativo utiliza os parâmetros de relatório do Dratevio I.", "TRUE", 0, 2, 0);
        }
    }
}
