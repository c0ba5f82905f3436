/*
 * Sets up the AvaProcessarNumeracao service (code 15) in the same order as AvaProc. The
 * constructor checks the maintenance schema, registers the service row if it is missing, loads the
 * parameters and then runs the first-execution action. Besides timing and log flags,
 * CarregarParametros loads one on/off flag for each of four document kinds and one list of
 * inclusion-type codes for each. It turns list parameters into List<Int32> values. Constructor
 * failures are logged to the Windows event log with the password removed from the connection
 * string, and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Util;
using Repositorio.Entidades.Repositorios;



namespace Repositorio.Services.Maintenance
{
    public class AvaProcessarNumeracao : Enums
    {
        #region Parametros

        /// <summary>
        /// Every property in this region stays at its type default (false, 0 or null) until
        /// CarregarParametros runs, which the constructor does before returning.
        /// </summary>
        public Boolean logDebug { get; set; }
        public Boolean logError { get; set; }
        public Boolean logWarning { get; set; }
        public Boolean logSQL { get; set; }
        public Boolean primeiraExecucao { get; set; }
        public Int32 TempoPadraoProcessamento { get; set; }
        /// <summary>
        /// According to its description, 1 means minutes and 2 means seconds. It sets the unit of
        /// TempoPadraoProcessamento.
        /// </summary>
        public Int32 TipoIntervaloProcessamento { get; set; }
        public String EDIWS_RaizUrl { get; set; }
        /// <summary>
        /// These four flags switch processing on or off per document kind. Only the nota fiscal de
        /// serviço flag defaults to false.
        /// </summary>
        public Boolean processarConhecimento { get; set; }
        public Boolean processarNotaFiscalSaida { get; set; }
        public Boolean processarNotaFiscalServico { get; set; }
        public Boolean processarManifesto { get; set; }
        /// <summary>
        /// Each list holds integer inclusion-type codes. For example, the default "9" yields a list
        /// with the single value 9.
        /// </summary>
        public List<Int32> TipoInclusaoConhecimento { get; set; }
        public List<Int32> TipoInclusaoNotaFiscalSaida { get; set; }
        public List<Int32> TipoInclusaoNotaFiscalServico { get; set; }
        public List<Int32> TipoInclusaoManifesto { get; set; }
        /// <summary>
        /// Days to look back. The default 1 covers from one day ago up to today, according to its
        /// description.
        /// </summary>
        public Int32 DiaAnteriorProcessarDocumento { get; set; }
        public Int32 TempoPadraoParametrosRecarregar { get; set; }
        public Boolean AtualizarInformacoesServico { get; set; }

        #endregion

        /// <summary>
        /// Key for the gerenciamentoservico row and every parameter read. The constructor sets it
        /// to 15 again, so changing only this initializer has no effect.
        /// </summary>
        public Int32 CodigoServico = 15; // Código do serviço, deve estar em banco para funcionar.

        /// <summary>
        /// Typed as BancoContexto, so both the constructor and CarregarParametros accept only that
        /// context type.
        /// </summary>
        private BancoContexto ctxExterno; // Contexto externo utilizado quando existir validação de criação do schema de manutenção.

        /// <summary>
        /// Inicializa a execução do serviço.
        /// </summary>
        /// <param name="pEventoWindowsLog">Log de eventos do windows onde serão registradas as mensagens.</param>
        /// <param name="pEventoWindowsFonte">Nome da fonte do log de eventos do windows que será criada caso não exista.</param>
        /// <param name="pctxExterno">Contexto opcional para execução dos comandos.</param>
        public AvaProcessarNumeracao(String pEventoWindowsLog, String pEventoWindowsFonte, BancoContexto pctxExterno = null)
        {
            gerenciamentoservicoRepositorio repGerenciamentoservicoRepositorio = null;
            try
            {
                this.ctxExterno = pctxExterno;
                this.CodigoServico = 15;

                ConsultaParametro cp = new ConsultaParametro(this.ctxExterno);
                cp.VerificarSchemaManutencao(); // Evitar erros caso o schema de manutenção ainda não exista.

                // Without an external context the repository uses its parameterless constructor;
                // otherwise inserts go through ctxExterno.
                if (ctxExterno == null)
                {
                    repGerenciamentoservicoRepositorio = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    repGerenciamentoservicoRepositorio = new gerenciamentoservicoRepositorio(ctxExterno);
                }
                
                // The row is added only when Find returns null, so a service that is already
                // registered is left untouched.
                if (repGerenciamentoservicoRepositorio.Find(this.CodigoServico) == null)
                {
                    repGerenciamentoservicoRepositorio.Adicionar(new gerenciamentoservico()
                    {
                        codigoservico = this.CodigoServico,
                        descricao = "Serviço para trocar numeração dos documentos.",
                        nome = "AvaProcessarNumeracao"
                    });

                    repGerenciamentoservicoRepositorio.SaveAll();
                }

                // Must precede AcaoPrimeiraExecucao, because primeiraExecucao only gets its stored
                // value here.
                CarregarParametros();
                cp.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);                
            }
            catch (System.Exception ex)
            {
                String Mensagem = ex.Message == null ? "" : ex.Message.ToString();
                String InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                String StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Parsing into key/value pairs lets both password key spellings be removed before
                // the string goes into the event message. Remove is a no-op when a key is absent.
                DbConnectionStringBuilder ConexaoBuilder = new DbConnectionStringBuilder() { ConnectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString };
                ConexaoBuilder.Remove("Password");
                ConexaoBuilder.Remove("Pwd");
                String Conexao = ConexaoBuilder.ConnectionString;

                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Mensagem, InnerException, StackTrace, Conexao), EventLogEntryType.Error);
                // Construction fails after the event is written.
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
            // Reads through the transaction's context with the enum value cast to int as the
            // service code. The result is an object the caller must cast to match pFormatoCampo.
            ConsultaParametro cp = new ConsultaParametro(pTransacao.getContext());
            return cp.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }

        /// <summary>
        /// Carrega as configurações dos parametros
        /// </summary>
        /// <param name="pctx">Contexto que será utilizado.</param>
        public void CarregarParametros(BancoContexto pctx = null)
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

            // Applied to cp before the other reads, so every later call on this cp runs with it
            // set.
            this.AtualizarInformacoesServico = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
            cp.SetAtualizarInformacoesServico(this.CodigoServico, this.AtualizarInformacoesServico);

            // Each cast unboxes the returned object, and a mismatch between the format argument
            // and the cast throws InvalidCastException.
            this.logDebug = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 2, 0);
            this.logError = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            this.logWarning = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            this.logSQL = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 2, 0);
            this.primeiraExecucao = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            // The unit, minutes or seconds, comes from TipoIntervaloProcessamento on the next
            // line.
            this.TempoPadraoProcessamento = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos/segundos) entre cada turno de processamento do serviço.", "1", 0, 2, 0);
            this.TipoIntervaloProcessamento = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TipoIntervaloProcessamento", "Tipo de intervalo entre cada turno de processamento do serviço, 1 - Minutos ou 2 - Segundos.", "1", 0, 2, 0);
            this.EDIWS_RaizUrl = (String)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);
            this.processarConhecimento = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "processarConhecimento", "Habilita o processamento do conhecimento.", "true", 0, 2, 0);
            this.processarNotaFiscalSaida = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "processarNotaFiscalSaida", "Habilita o processamento de nota fiscal saída.", "true", 0, 2, 0);
            this.processarNotaFiscalServico = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "processarNotaFiscalServico", "Habilita o processamento de nota fiscal serviço.", "false", 0, 2, 0);
            this.processarManifesto = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "processarManifesto", "Habilita o processamento do manifesto.", "true", 0, 2, 0);
            // Each element of the returned sequence goes through Convert.ToInt32, which throws
            // FormatException on non-numeric text. ToList builds the list once, so later reads of
            // the property do not run the query again.
            this.TipoInclusaoConhecimento = cp.RetornaValorLista(this.CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoConhecimento", "Lista de códigos do tipo de inclusão do conhecimento que será processado.", "9", "TipoInclusao").Select(x => Convert.ToInt32(x)).ToList();
            this.TipoInclusaoNotaFiscalSaida = cp.RetornaValorLista(this.CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNotaFiscalSaida", "Lista de códigos do tipo de inclusão de nota fiscal de saída que será processada.", "9", "TipoInclusao").Select(x => Convert.ToInt32(x)).ToList();
            this.TipoInclusaoNotaFiscalServico = cp.RetornaValorLista(this.CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNotaFiscalServico", "Lista de códigos do tipo de inclusão de nota fiscal de serviço que será processado.", "7", "TipoInclusao").Select(x => Convert.ToInt32(x)).ToList();
            this.TipoInclusaoManifesto = cp.RetornaValorLista(this.CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoManifesto", "Lista de códigos do tipo de inclusão do manifesto que será processado.", "4", "TipoInclusao").Select(x => Convert.ToInt32(x)).ToList();
            // The value after the description, "1", is the one the description names as the
            // default.
            this.DiaAnteriorProcessarDocumento = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorProcessarDocumento", "Por padrão este campo será definido com o valor 1, ou seja serão buscados os registros de 1 dia atrás até o dia atual.", "1", 0, 2, 0);
            // Minutes between parameter reloads; the default passed is "5".
            this.TempoPadraoParametrosRecarregar = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);
        }
    }
}
