/*
 * Registers and configures the service with code 10. The constructor checks the maintenance
 * schema, adds the service record if it is missing, loads every parameter into properties and then
 * passes the first-run flag to ConsultaParametro. CarregarParametros reads each setting through
 * RetornaValor by name, with a description and default text. It is public and takes an optional
 * context. An optional external DbContext, kept in ctxExterno, goes to each ConsultaParametro and
 * repository built without another context. Constructor failures are written to the Windows event
 * log with the connection string's password masked, then rethrown.
 */
using System;
using Repositorio.DAL.Repositorios;
using Ent = Repositorio.Entidades.Repositorios;
using Utl = Repositorio.Util;
using System.Data.Entity;
using System.Diagnostics;
using System.Configuration;
using Repositorio.DAL.Contexto;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Classe para gerenciar o serviço de geração automática de documentos.
    /// </summary>
    public class FensaBex: Enums
    {
        /// <summary>
        /// Código do serviço.
        /// </summary>
        public int CodigoServico;
        /// <summary>
        /// null unless the caller passes a context; CarregarParametros falls back to it when called
        /// without one.
        /// </summary>
        private DbContext ctxExterno;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="pEventoWindowsLog">Nome do diretório do eventowindows.</param>
        /// <param name="pEventoWindowsFonte">Caso exista será utilizado para descrição detalhada.</param>
        public FensaBex(string pEventoWindowsLog, string pEventoWindowsFonte, DbContext pctxExterno = null)
        {
            // Declared outside try so finally can dispose it when a later step throws.
            gerenciamentoservicoRepositorio ctx = null;
            try
            {
                ctxExterno = pctxExterno;
                // Set first because the service record lookup and every parameter read use it.
                CodigoServico = 10;
                var cParametro = new ConsultaParametro(ctxExterno);

                // Runs before the repository is created or used.
                cParametro.VerificarSchemaManutencao();

                // Without an external context, the repository uses its parameterless constructor;
                // otherwise it gets the caller's context.
                if (ctxExterno == null)
                {
                    ctx = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    ctx = new gerenciamentoservicoRepositorio(ctxExterno);
                }

                //Cadastrar Serviço
                if (ctx.Find(CodigoServico) == null)
                {
                    ctx.Adicionar(new Ent.gerenciamentoservico
                    {
                        codigoservico = CodigoServico,
                        descricao = "Serviço para gerar documentos automaticamento.",
                        nome = "FensaBex"
                    });
                    // Saves the new record right away, before the parameters are read.
                    ctx.SaveAll();
                }

                CarregarParametros();

                // Must follow CarregarParametros, which is where primeiraExecucao gets its stored
                // value.
                cParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                // Each part falls back to empty text so the message can be built even when a part
                // is null.
                var ExMessage = ex.Message == null ? "" : ex.Message.ToString();
                var ExInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var ExTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Replaces whatever follows password= or pwd= up to the next semicolon with ***,
                // case-insensitively and keeping the key's spelling. Example:
                // "Host=db;Password=abc;" becomes "Host=db;Password=***;".
                var ExConexao = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString ?? "", @"(password|pwd)\s*=[^;]*", "$1=***", RegexOptions.IgnoreCase);

                Utl.EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte,
                    $"Message: {ExMessage};\r\n InnerException: {ExInner};\r\n StackTrace: {ExTrace};\r\n Conexao: {ExConexao}", 
                    EventLogEntryType.Error);
                // The exception is logged here and still goes on to the caller.
                throw ex;
            }
            finally
            {
                // Runs on success and failure; the null check covers a throw before the repository
                // was created.
                ctx?.Dispose();
            }
        }

        public object BuscarParametro(Transacao pTransacao, enuCodigoServico pServico, enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
        {
            // Converts the service enum to its int code and reads through the transaction's
            // context instead of ctxExterno.
            return new ConsultaParametro(pTransacao.getContext()).RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }

        /// <summary>
        /// 1. Recupera os parametros utilizados no serviço.
        /// 2. Se estiver como parametro de atualizaçao, atualiza 
        /// a descrição, o valor padrao e o agrupador de todos os
        /// parametros existentes.
        /// </summary>
        public void CarregarParametros(DbContext pctx = null)
        {
            ConsultaParametro cp;

            // A context passed here is used for this call only; otherwise ctxExterno is used,
            // which may be null.
            if (pctx != null)
            {
                cp = new ConsultaParametro(pctx);
            }
            else
            {
                cp = new ConsultaParametro(ctxExterno);
            }

            // Read first because SetAtualizarInformacoesServico needs this value before the other
            // parameters are loaded.
            AtualizarInformacoesServico = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);

            // Receives the flag just read and a list with one parameter name.
            cp.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico, new List<string> {
                "LimiteThreadAtiva"
            });

            // Each cast unboxes the object RetornaValor returns. It throws InvalidCastException
            // unless the value comes back as exactly bool, int or string for its format.
            logDebug = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            logError = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            logWarning = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            logSQL = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            primeiraExecucao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            TempoPadraoProcessamento = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos/segundos) entre cada turno de processamento do serviço.", "1");
            // Decides whether TempoPadraoProcessamento counts minutes (1) or seconds (2), as its
            // description text says.
            TipoIntervaloProcessamento = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TipoIntervaloProcessamento", "Tipo de intervalo entre cada turno de processamento do serviço, 1 - Minutos ou 2 - Segundos.", "1");
            EDIWS_RaizUrl = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/");
            
            DiaAnteriorGerarDocumento = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorGerarDocumento", "Por padrão este campo será definido com valor 5, ou seja serão buscados os registros de 5 dias atrás até o dia atual.", "30");
            DiaCorteVinculoXMLColeta = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiaCorteVinculoXMLColeta", "Por padrão este campo será definido com valor 30, ou seja serão vinculados os xml na coleta buscando de 30 dias antes da data informada para coleta. ", "30");

            // Most calls from here pass one more trailing string, shared by related settings such
            // as the three that pass "NotaFiscalEntradaWms".
            HabilitarImportacaoWms = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarImportacaoWms", "Habilita importação automatica de xml para gerar notas de wms.", "false", "NotaFiscalEntradaWms");
            TempoPadraoProcessamentoWms = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoWms", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "NotaFiscalEntradaWms");
            UsuarioPadraoInclusaoWms = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "UsuarioPadraoInclusaoWms", "Usuário padrão para inclusão de documentos automaticos de wms.", "2", "NotaFiscalEntradaWms");

            QtdXmlProcessarInteracao = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QtdXmlProcessarInteracao", "Quantidade de xml a ser processado em cada iteração do serviço.", "20", "GerarDocumentoAutomaticoColeta");

            HabilitarFaturaBaixa = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarFaturaBaixa", "Habilita baixa de fatura.", "false", "FaturaBaixa");
            TempoPadraoProcessamentoFaturaBaixa = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoFaturaBaixa", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "FaturaBaixa");

            HabilitarDespesaOperacional = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarDespesaOperacional", "Habilita despesa operacional.", "false", "DespesaOperacional");
            TempoPadraoProcessamentoDespesaOperacional = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoDespesaOperacional", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "DespesaOperacional");
            
            HabilitarFilaNotaFiscalEntrada = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarFilaNotaFiscalEntrada", "Habilita fila emissão nota fiscal entrada.", "false", "FilaEmissaoNFEntrada");
            TempoPadraoProcessamentoFilaNFEntrada = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoFilaNFEntrada", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "FilaEmissaoNFEntrada");

            TempoPadraoProcessamentoNFEntradaMDe = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoNFEntradaMDe", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "NFEntradaMDe");

            // This call and the last one pass no trailing string.
            TempoPadraoParametrosRecarregar = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5");

            HabilitarFilaProcessamentoFilaScripts = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarFilaProcessamentoFilaScripts", "Habilita fila de processamento de scripts.", "true", "Processamento Scripts");
            TempoPadraoProcessamentoFilaScripts = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoFilaScripts", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "15", "Processamento Scripts");

            HabilitarGerarColetaAutomatico = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "HabilitarGerarColetaAutomatico", "Habilita fila de processamento de coleta automatica.", "false", "Coleta Automatica XML Recebido");
            TempoPadraoProcessamentoGerarColetaAutomatico = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoGerarColetaAutomatico", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "Coleta Automatica XML Recebido");

            UsarSomenteFuncaoDratevioIGerarCTe = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "UsarSomenteFuncaoDratevioIGerarCTe", "Força a geração automatica a usar somente a nova função de geração do CT-e Dratevio I.", "false");
        }

        /// <summary>
        /// Set by CarregarParametros, which the constructor always calls; the public setters allow
        /// later changes.
        /// </summary>
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public int TempoPadraoProcessamento { get; set; }
        public int TipoIntervaloProcessamento { get; set; }
        public string EDIWS_RaizUrl { get; set; }
        public int DiaAnteriorGerarDocumento { get; set; }
        public int DiaCorteVinculoXMLColeta { get; set; }
        public bool HabilitarImportacaoWms { get; set; }
        public int TempoPadraoProcessamentoWms { get; set; }
        public int UsuarioPadraoInclusaoWms { get; set; }
        public int QtdXmlProcessarInteracao { get; set; }
        public bool HabilitarFaturaBaixa { get; set; }
        public int TempoPadraoProcessamentoFaturaBaixa { get; set; }
        public bool HabilitarDespesaOperacional { get; set; }
        public int TempoPadraoProcessamentoDespesaOperacional { get; set; }
        public bool HabilitarFilaNotaFiscalEntrada { get; set; }
        public int TempoPadraoProcessamentoFilaNFEntrada { get; set; }
        public int TempoPadraoProcessamentoNFEntradaMDe { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }
        /// <summary>
        /// Read before every other parameter in CarregarParametros.
        /// </summary>
        public bool AtualizarInformacoesServico { get; set; }
        public bool HabilitarFilaProcessamentoFilaScripts { get; set; }
        public int TempoPadraoProcessamentoFilaScripts { get; set; }
        public bool HabilitarGerarColetaAutomatico { get; set; }
        public int TempoPadraoProcessamentoGerarColetaAutomatico { get; set; }
        public bool UsarSomenteFuncaoDratevioIGerarCTe { get; set; }
    }
}
