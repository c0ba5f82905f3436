/*
 * Keeps the runtime settings of one background service and makes sure the service is registered in
 * the database when an instance is built. The constructor checks the maintenance schema first. It
 * then inserts the service's registration row only when the lookup by its code finds nothing. Next
 * it fills the setting properties through CarregarParametros, and last it hands the loaded
 * primeiraExecucao flag to AcaoPrimeiraExecucao, so loading must come before that call. Every read
 * goes through a ConsultaParametro bound to the context supplied at construction, which may be
 * null, or to one passed in on a later reload. BuscarParametro fetches one raw value inside a
 * caller's transaction.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Data.Entity;
using System.Diagnostics;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Inherits from Enums, which brings the nested enumerations for service codes and field
    /// formats into scope.
    /// </summary>
    public class TaltaRix : Enums
    {
        /// <summary>
        /// Service code that keys both the registration row and every parameter lookup in
        /// CarregarParametros. It is a public mutable field, so changing it before a reload makes
        /// CarregarParametros read values under another code.
        /// </summary>
        public int CodigoServico;
        /// <summary>
        /// Context handed in by the caller. When it is null, the repository is built with its
        /// parameterless constructor and ConsultaParametro receives null.
        /// </summary>
        private DbContext ctxExterno;

        public TaltaRix(string pEventoWindowsLog, string pEventoWindowsFonte, DbContext pctxExterno = null)
        {
            gerenciamentoservicoRepositorio gerenciamentoservicoRep = null;
            try
            {
                ctxExterno = pctxExterno;
                // Assigned before anything else because the registration check and every parameter
                // read below use it.
                CodigoServico = (int)(Enums.enuCodigoServico.TaltaRix);

                var cParam = new ConsultaParametro(ctxExterno);
                // Runs before the repository is touched, so the schema check comes ahead of the
                // registration lookup and the parameter reads.
                cParam.VerificarSchemaManutencao();

                #region Verificar se o serviço está registrado

                // Reusing the caller's context makes the registration insert go through that same
                // context instead of a separately built one.
                if (ctxExterno == null)
                {
                    gerenciamentoservicoRep = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    gerenciamentoservicoRep = new gerenciamentoservicoRepositorio(ctxExterno);
                }
                // Lookup by the service code. An existing row is left as it is, so its name and
                // description are never refreshed here, and a later construction finds the row and
                // skips the insert.
                var gerenciamentoservico = gerenciamentoservicoRep.Find(CodigoServico);
                if (gerenciamentoservico == null)
                {
                    gerenciamentoservicoRep.Adicionar(new gerenciamentoservico()
                    {
                        codigoservico = CodigoServico,
                        descricao = "Serviço processamento de EDI de importação e exportação.",
                        nome = "TaltaRix"
                    });
                    // Persists the new row at once, before any parameter for this code is read.
                    gerenciamentoservicoRep.SaveAll();
                }
                #endregion

                // Called with no argument, so the reads use ctxExterno.
                CarregarParametros();

                // Must follow CarregarParametros because primeiraExecucao is only set there;
                // before that call it still holds the default false of a bool property.
                cParam.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                // Each part is guarded against null before formatting. InnerException.ToString
                // yields the inner exception's type, message and stack, not just its message.
                string erro = ex.Message == null ? "" : ex.Message.ToString();
                string erroInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string erroStack = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                // The configured "ConnDB" connection string is parsed into key/value pairs so the
                // password entry can be dropped by key before the text is logged.
                var connBuilder = new System.Data.Common.DbConnectionStringBuilder();
                connBuilder.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;
                // Both spellings are removed. Remove returns false and leaves the builder
                // unchanged when a key is absent, so a string without either key is logged in
                // full. Example: "Server=s;Database=d;Pwd=p" is logged with only the server and
                // database entries.
                connBuilder.Remove("password");
                connBuilder.Remove("pwd");
                string conn = connBuilder.ConnectionString;

                // Writes one Error entry with four labelled sections separated by CRLF, under the
                // log and source names passed to the constructor.
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", erro, erroInner, erroStack, conn), EventLogEntryType.Error);
                // Rethrown after logging, so construction fails and the caller never receives a
                // half-configured instance.
                throw ex;
            }
        }

        /// <summary>
        /// Reads one parameter through the transaction's context using the service code given
        /// rather than this instance's CodigoServico, so it can fetch another service's settings.
        /// The raw object is returned uncast, which leaves the conversion to the caller.
        /// </summary>
        public object BuscarParametro(Transacao pTransacao, Enums.enuCodigoServico pServico, Enums.enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
        {
            var cParam = new ConsultaParametro(pTransacao.getContext());
            return cParam.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }

        /// <summary>
        /// An explicit context takes precedence over ctxExterno, which lets a caller reload the
        /// settings inside another context. Each call reassigns all the properties below, so a
        /// reload picks up values changed since the last read.
        /// </summary>
        public void CarregarParametros(DbContext pctx = null)
        {
            ConsultaParametro cParam;
            if (pctx != null)
                cParam = new ConsultaParametro(pctx);
            else
                cParam = new ConsultaParametro(ctxExterno);

            // Each RetornaValor result is cast directly, so the value must come back boxed as the
            // cast type. Any other type raises InvalidCastException and aborts the rest of the
            // load.
            this.logDebug = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            this.logError = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            this.logWarning = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            this.logSQL = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            // Read here but consumed by the constructor's AcaoPrimeiraExecucao call.
            this.primeiraExecucao = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            // Minutes according to its description, default 5. This class only stores the interval
            // and does not schedule reloads itself.
            this.TempoPadraoParametrosRecarregar = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5");
            // Seconds, default 600, which is the 10 minutes the description mentions.
            this.TimeOutAvaWebRPTConsultaLatromi = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TimeOutAvaWebRPTConsultaLatromi", "Define o tempo (em segundos) do timeout de espera da resposta do consumo do webservice, por padrão está definido em 600 segundos equivalente a 10 minutos.", "600");

            #region Parametros visiveis no backoffice

            //Processamento
            this.ProcessarExportacaoArquivo = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarExportacaoArquivo", "Executar processamento da fila de exportação arquivo.", "true", true, "Exportação Arquivo", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            // Unlike the calls around it, this one passes the group label right after the default
            // value; the default "5" comes back as the int 5.
            this.TempoPadraoProcessamento = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo em minutos entre cada turno de processamento do serviço.", "5", "Exportação Arquivo");
            // Look-back window in days. With the default 30, records from 30 days before today up
            // to today are selected, according to its description.
            this.DiaAnteriorProcessarDocumento = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "DiaAnteriorProcessarDocumento", "Por padrão este campo será definido com o valor 30, ou seja serão buscados os registros de 30 dias atrás até o dia atual.", "30", "Exportação Arquivo");
            this.VerificarEmailRemetente = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "VerificarEmailRemetente", "Verificar se o email do remetente é valido.", "true", true, "Exportação Arquivo", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.PermitirEmailRetornoComoRemetente = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "PermitirEmailRetornoComoRemetente", "Permitir tornar o email de retorno também como rementente do email enviado.", "false", true, "Exportação Arquivo", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.QuantidadeEmailHora = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "QuantidadeEmailHora", "Quantidade máxima de e-mails por hora.", "0", true, "Exportação Arquivo", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);

            //Processamento
            this.ProcessarExportacaoDocumento = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarExportacaoDocumento", "Executar processamento da fila de exportação documento.", "true", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.ProcessarPreExportacaoArquivo = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarPreExportacaoArquivo", "Executar processamento da fila de preexportação arquivo.", "true", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.ProcessarGeracaoEmailOcorrencia = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarGeracaoEmailOcorrencia", "Executar a geração de e-mail de ocorrências.", "true", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            // Two concurrency counts, each defaulting to 4 records processed at the same time, per
            // their descriptions.
            this.QtdThreadExportacaoDocumento = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "QtdThreadExportacaoDocumento", "Quantidade de registros executados simultaneamente no processo de exportação documento.", "4", false, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.QtdThreadPreExportacaoArquivo = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "QtdThreadPreExportacaoArquivo", "Quantidade de registros executados simultaneamente no processo de pre-exportação arquivo.", "4", false, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.DratevioI_Url = (string)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Varchar, "DratevioI_Url", "URL do dratevioi no cliente", "", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            // Both address settings default to localhost, so they point at the local machine until
            // they are configured.
            this.AvaWebRPT_Url = (string)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Varchar, "AvaWebRPT_Url", "Url do WS AvaWebRPT.", "http://localhost/dratevio/ediws/WebRPT.asmx", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.EDIWS_RaizUrl = (string)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.ProcessarIntegrarEnvioViagem = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarIntegrarEnvioViagem", "Processar Integrar Envio de Viagem", "false", true, "Exportação Documento", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);

            //Remover Arquivos Antigos
            this.ProcessarRemoverArquivosAntigos = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarRemoverArquivosAntigos", "Habilitar remoção de arquivos antigos com data de inclusão igual ou superior a configurada.", "true", true, "Remover Arquivos Antigos", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            // Days to keep. With the default 30, files older than 30 days from today qualify for
            // removal, per the description.
            this.DiaAnteriorRemoverArquivo = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "DiaAnteriorRemoverArquivo", "Por padrão este campo será definido com o valor 30, ou seja serão removidos os registros maior 30 dias a contar da data atual.", "30", "Remover Arquivos Antigos");
            // Unlike the minute-based intervals above, this one is in hours, default 8.
            this.TempoPadraoProcessamentoRemocaoArquivos = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TempoPadraoProcessamentoRemocaoArquivos", "Intervalo em horas entre cada turno de processamento para remoção de arquivos antigos.", "8", "Remover Arquivos Antigos");

            //Envio Posição Veículo
            this.ProcessarEnvioPosicaoVeiculoCadastroIntegracao = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarEnvioPosicaoVeiculoCadastroIntegracao", "Executar o envio de posição de veículo pelo configuração do cadastro de integração.", "false", true, "Envio Posição Veículo", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            // Minutes, default 20.
            this.TempoPadraoProcessamentoEnvioPosicaoVeiculo = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TempoPadraoProcessamentoEnvioPosicaoVeiculo", "Intervalo (em minutos) para envio das posições do veículo.", "20", true, "Envio Posição Veículo", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);

            //Importação Documento
            this.EncodingArquivoImportacao = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "EncodingArquivoImportacao", "Encoding leitura arquivo: 1 - Default(ANSI), 2 - ASCII, 3 - UTF-8, 4 - Unicode", "1", "Importação Documento");
            this.UsarUploadFTPWinSCP = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "UsarUploadFTPWinSCP", "Usar componente WinSCP para upload de arquivos.", "true", false, 0, true);

            //Latromi
            this.ProcessarLatromiLogins = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarLatromiLogins", "Executar importações de logins Latromi.", "false", false, "Latromi", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);

            //Integração com Globus
            this.ProcessarIntegrarCadastroGlobus = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarIntegrarCadastroGlobus", "Processar Integrar Cadastro Globus.", "false", true, "Integração Globus", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.TempoPadraoProcessamentoCadastroGlobus = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TempoPadraoProcessamentoCadastroGlobus", "Intervalo (em minutos) para processamento cadastro globus.", "20", true, "Integração Globus", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.ProcessarIntegrarCadastroGlobus_Token = (string)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Varchar, "ProcessarIntegrarCadastroGlobus_Token", "Token", "", true, "Integração Globus", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);
            this.ProcessarIntegrarCadastroGlobus_ShortCode = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "ProcessarIntegrarCadastroGlobus_ShortCode", "ShortCode", "", true, "Integração Globus", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);

            //Controle de Usuario
            this.ProcessarControleUsuario = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "ProcessarControleUsuario", "Processar Controle de Usuários.", "false", false, "Controle de Usuário", 0, (int)Enums.enumFormatoPermissaoUsuario.Administrador, 0, true);

            #endregion Parametros visiveis no backoffice
        }

        #region Atributos

        /// <summary>
        /// Plain auto-properties written by CarregarParametros without validation. The public
        /// setters let other code override a value until the next reload overwrites it.
        /// </summary>
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }

        public bool ProcessarExportacaoArquivo { get; set; }
        public int TempoPadraoProcessamento { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }

        public int TimeOutAvaWebRPTConsultaLatromi { get; set; }

        public int DiaAnteriorProcessarDocumento { get; set; }
        public bool VerificarEmailRemetente { get; set; }
        public bool PermitirEmailRetornoComoRemetente { get; set; }
        public int QuantidadeEmailHora { get; set; }
        public string DratevioI_Url { get; set; }
        public string AvaWebRPT_Url { get; set; }
        public string EDIWS_RaizUrl { get; set; }
        public bool ProcessarExportacaoDocumento { get; set; }
        public bool ProcessarPreExportacaoArquivo { get; set; }
        public bool ProcessarGeracaoEmailOcorrencia { get; set; }
        public bool ProcessarEnvioPosicaoVeiculoCadastroIntegracao { get; set; }
        public int QtdThreadExportacaoDocumento { get; set; }
        public int QtdThreadPreExportacaoArquivo { get; set; }
        public bool ProcessarRemoverArquivosAntigos { get; set; }
        public int DiaAnteriorRemoverArquivo { get; set; }
        public int TempoPadraoProcessamentoRemocaoArquivos { get; set; }
        public int TempoPadraoProcessamentoEnvioPosicaoVeiculo { get; set; }
        public int EncodingArquivoImportacao { get; set; }
        public bool UsarUploadFTPWinSCP { get; set; }
        public bool ProcessarLatromiLogins { get; set; }

        public bool ProcessarIntegrarCadastroGlobus { get; set; }
        public int TempoPadraoProcessamentoCadastroGlobus { get; set; }
        public string ProcessarIntegrarCadastroGlobus_Token { get; set; }
        public int ProcessarIntegrarCadastroGlobus_ShortCode { get; set; }

        public bool ProcessarIntegrarEnvioViagem { get; set; }

        public bool ProcessarControleUsuario { get; set; }

        #endregion Atributos
    }
}
