/*
 * Sets up and configures the maintenance service that downloads electronic fiscal document XML,
 * identified by service code 6. The constructor runs in a fixed order: it prepares the maintenance
 * schema, registers the service in gerenciamentoservico if it is missing, loads every parameter
 * through ConsultaParametro, and then runs the first-execution action using the primeiraExecucao
 * value it just loaded. CarregarParametros fills the public properties from stored parameters,
 * each with a default, a description and a group, and can be called again later with another
 * context. The optional external DbContext held in ctxExterno is shared by the constructor and by
 * CarregarParametros. Any failure during construction is written to the Windows event log and then
 * rethrown.
 */
using System;
using System.Diagnostics;
using System.Data.Entity.Core.EntityClient;
using Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Repositorio.Util;


using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades;
using System.Data.Entity;
using System.Net.Http;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Holds the loaded parameter values as public properties, so callers read settings from the
    /// instance instead of querying the parameter store each time.
    /// </summary>
    public class ElteDor4Service : Enums
    {
        /// <summary>
        /// Key for both the gerenciamentoservico row and every parameter lookup. Because it is a
        /// public field, changing it after construction makes later CarregarParametros calls read
        /// another service's parameters.
        /// </summary>
        public int CodigoServico;

        #region parametros
        //parametros do serviço
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public bool HabilitarCTeDistribuicaoDFe { get; set; }
        public bool HabilitarNFeDistribuicaoDFe { get; set; }
        public string ambienteEmissao { get; set; }
        public int TipoInclusao_XmlDocumentoEletronico { get; set; }
        public bool CaracteresEspeciaisUnicode { get; set; }
        public bool xmldistribuicaodfe_salvar_nfe { get; set; }
        public bool xmldistribuicaodfe_salvar_nfe_evento { get; set; }
        public int TempoPadraoProcessamento { get; set; }
        public string urlWSNFeDistribuicao_Producao { get; set; }
        public string urlWSNFeDistribuicao_Homologacao { get; set; }
        public string urlWSCTeDistribuicao_Producao { get; set; }
        public string urlWSCTeDistribuicao_Homologacao { get; set; }
        public bool pararExecucaoErroImportarXML { get; set; }
        public bool InclurMDeUtilizandoResumoNFe { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }
        public bool AtualizarInformacoesServico { get; set; }
        public bool gravarRetornoSefaz { get; set; }
        public bool HabilitarImportacaoXMLNFSeMigrate { get; set; }
        public int TempoPadraoProcessamentoNFSeMigrate { get; set; }
        public string EDIWS_RaizUrl { get; set; }
        #endregion


        /// <summary>
        /// Optional context supplied by the caller. When it is null, the repository below is built
        /// with its parameterless constructor, and ConsultaParametro receives null.
        /// </summary>
        private System.Data.Entity.DbContext ctxExterno;

        public ElteDor4Service(string pEventoWindowsLog, string pEventoWindowsFonte, System.Data.Entity.DbContext pctxExterno = null)
        {
            // Declared outside the try so that the constructor choice below can depend on whether
            // an external context was given.
            gerenciamentoservicoRepositorio gerenciamentoservicoRep = null;

            try
            {
                ctxExterno = pctxExterno;

                this.CodigoServico = 6;

                //Verifica se checa as tabelas para monitoramento de serviço
                ConsultaParametro cpAuxiliar = new ConsultaParametro(ctxExterno);
                // Called before the repository is created, ahead of any read of the service record
                // or its parameters.
                cpAuxiliar.VerificarSchemaManutencao();

                if (ctxExterno == null)
                {
                    gerenciamentoservicoRep = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    gerenciamentoservicoRep = new gerenciamentoservicoRepositorio(ctxExterno);
                }

                // A null result means the service has no record yet. In that case one is inserted
                // with a fixed description and name and saved at once, before any parameter is
                // read.
                gerenciamentoservico gerenciamentoservico = gerenciamentoservicoRep.Find(CodigoServico);

                if (gerenciamentoservico == null)
                {
                    gerenciamentoservico novo = new gerenciamentoservico
                    {
                        codigoservico = CodigoServico,
                        descricao = "Serviço para download de xml através da sefaz.",
                        nome = "Pelvivio-DFE4Service"
                    };

                    gerenciamentoservicoRep.Adicionar(novo);
                    gerenciamentoservicoRep.SaveAll();
                }

                // Must run after CodigoServico is set, because every parameter read uses that
                // code.
                CarregarParametros();
                // Comes after CarregarParametros because it needs the primeiraExecucao value
                // loaded there. If the two calls are swapped, it receives the property's default
                // of false.
                cpAuxiliar.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);

            }
            catch (Exception e)
            {
                // Each part falls back to an empty string, so the interpolated message below never
                // shows the text "null".
                string mensagem = e.Message == null ? "" : e.Message.ToString();
                string mensagemInterna = e.InnerException == null ? "" : e.InnerException.ToString();
                string mensagemStack = e.StackTrace == null ? "" : e.StackTrace.ToString();
                // Copies the ConnDB connection string with every password= or pwd= value, in any
                // letter case, replaced by ***, so the value is not written to the log. For
                // example, "Server=x;Pwd=abc;" becomes "Server=x;Pwd=***;".
                string conexao = System.Text.RegularExpressions.Regex.Replace(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString, @"(password|pwd)\s*=[^;]*", "$1=***", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, $"Message: {mensagem};\r\n InnerException: {mensagemInterna};\r\n StackTrace: {mensagemStack};\r\n Conexao: {conexao}", EventLogEntryType.Error);
                // Rethrowing makes construction fail, so a caller never receives an instance with
                // partly loaded parameters.
                throw e;
            }
        }

        /// <summary>
        /// Reads one parameter through the transaction's context instead of ctxExterno. The service
        /// enum is cast to int, so this can read any service's parameters. The raw object is
        /// returned, and the caller must cast it to the type that matches pFormatoCampo.
        /// </summary>
        public object BuscarParametro(Transacao pTransacao, enuCodigoServico pServico, enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
        {
            ConsultaParametro cpAuxiliar = new ConsultaParametro(pTransacao.getContext());
            return cpAuxiliar.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }


        /// <summary>
        /// A non-null pctx overrides ctxExterno for this load only. Otherwise the context given at
        /// construction is used, and that may itself be null.
        /// </summary>
        public void CarregarParametros(DbContext pctx = null)
        {
            ConsultaParametro cpAuxiliar;
            if (pctx != null)
            {
                cpAuxiliar = new ConsultaParametro(pctx);
            }
            else
            {
                cpAuxiliar = new ConsultaParametro(ctxExterno);
            }

            #region parametros

            // This parameter is read first and passed to SetAtualizarInformacoesServico before any
            // other parameter is fetched. Keep it at the top when adding or reordering reads.
            this.AtualizarInformacoesServico = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
            cpAuxiliar.SetAtualizarInformacoesServico(this.CodigoServico, this.AtualizarInformacoesServico, null);

            //grupo Logs
            this.logDebug = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            // Every cast below is an unboxing. If RetornaValor returns a type other than the one
            // the cast expects for that format, an InvalidCastException is thrown and the
            // remaining properties keep their earlier values.
            this.logError = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            this.logWarning = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            this.logSQL = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            // Defaults to true, so a service that has never stored this parameter receives true at
            // the AcaoPrimeiraExecucao call in the constructor.
            this.primeiraExecucao = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);


            // Default values are passed as strings and converted according to enuFormatoCampo.
            // Here "5" becomes the integer 5 minutes.
            this.TempoPadraoParametrosRecarregar = (int)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);
            this.TempoPadraoProcessamento = (int)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", 0, 2, 0);

            // Read as a plain string. The value is used as given, with no check for a trailing
            // slash.
            this.EDIWS_RaizUrl = (string)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);

            //NF-e e CT-e
            this.HabilitarCTeDistribuicaoDFe = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "HabilitarCTeDistribuicaoDFe", "Habilita a importação de xml de CT-e através do webservice de distribuição da sefaz.", "false", "NF-e/CT-e", 0);
            // The two Habilitar flags are read independently, with NF-e on and CT-e off by
            // default.
            this.HabilitarNFeDistribuicaoDFe = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "HabilitarNFeDistribuicaoDFe", "Habilita a importação de xml de NF-e através do webservice de distribuição da sefaz.", "true", "NF-e/CT-e", 0);
            // Holds a text value, producao by default. This class stores both the production and
            // the homologation URL pairs below and picks neither; the choice belongs to whoever
            // reads these properties.
            this.ambienteEmissao = (string)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "ambienteEmissao", "Ambiente de envio para sefaz producao ou homologacao.", "producao", "NF-e/CT-e", 0);

            // An integer code stored as received, with a default of 4.
            this.TipoInclusao_XmlDocumentoEletronico = (int)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TipoInclusao_XmlDocumentoEletronico", "Código de tipo de inclusão na tabela xmldocumentoeletronico.", "4", "NF-e/CT-e", 0);
            this.CaracteresEspeciaisUnicode = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "CaracteresEspeciaisUnicode", "Elemina caracteres especiais na inclusão do conteudo do xml.", "false", "NF-e/CT-e", 0);
            this.xmldistribuicaodfe_salvar_nfe = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "xmldistribuicaodfe_salvar_nfe", "Salvar xml da nfe/cte na tabela xmldistribuicaodfe do schema manutencao.", "false", "NF-e/CT-e", 0);
            this.xmldistribuicaodfe_salvar_nfe_evento = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "xmldistribuicaodfe_salvar_nfe_evento", "Salvar xml do evento da nfe/cte na tabela xmldistribuicaodfe do schema manutencao.", "false", "NF-e/CT-e", 0);

            // Each default endpoint applies only when no stored value exists; a stored value
            // replaces it.
            this.urlWSNFeDistribuicao_Producao = (string)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "urlWSNFeDistribuicao_Producao", "Url do webservice de distribução da NFe produção.", "https://www1.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx", "NF-e/CT-e", 0);
            this.urlWSNFeDistribuicao_Homologacao = (string)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "urlWSNFeDistribuicao_Homologacao", "Url do webservice de distribução da NFe homologação.", "https://hom.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx", "NF-e/CT-e", 0);
            this.urlWSCTeDistribuicao_Producao = (string)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "urlWSCTeDistribuicao_Producao", "Url do webservice de distribução do CTe produção.", "https://www1.cte.fazenda.gov.br/CTeDistribuicaoDFe/CTeDistribuicaoDFe.asmx", "NF-e/CT-e", 0);
            this.urlWSCTeDistribuicao_Homologacao = (string)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Varchar, "urlWSCTeDistribuicao_Homologacao", "Url do webservice de distribução do CTe homologação.", "https://hom1.cte.fazenda.gov.br/CTeDistribuicaoDFe/CTeDistribuicaoDFe.asmx", "NF-e/CT-e", 0);

            // Defaults to false, meaning an import error does not stop processing unless this is
            // configured.
            this.pararExecucaoErroImportarXML = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "pararExecucaoErroImportarXML", "Parar o procedimento de importaçãoo da filial caso ocorra um erro ao importar o XML.", "false", "NF-e/CT-e", 0);
            this.InclurMDeUtilizandoResumoNFe = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "InclurMDeUtilizandoResumoNFe", "Incluir a manifestação destinatário utilizando o resumo da NF-e.", "false", "NF-e/CT-e", 0);
            // Uses a longer RetornaValor overload than the neighbouring boolean reads, with extra
            // arguments passed in a different order. Check that overload's signature before
            // copying this call for a new parameter.
            this.gravarRetornoSefaz = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "gravarRetornoSefaz", "Grava na tabela \"manutencao.xmldistribuicaodfe_retorno\" os retornos da gravarRetornoSefaz.", "false", false, "NF-e/CT-e", 0, 2, 0, true);

            //NFS-e
            this.HabilitarImportacaoXMLNFSeMigrate = (bool)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "HabilitarImportacaoXMLNFSeMigrate", "Habilita a importação de xml de NFS-e através do webservice da Migrate.", "false", "NFS-e", 0);
            // Defaults to 20 minutes, separate from the 5-minute TempoPadraoProcessamento that
            // applies to the NF-e and CT-e cycle.
            this.TempoPadraoProcessamentoNFSeMigrate = (int)cpAuxiliar.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoNFSeMigrate", "Intervalo (em minutos) entre cada turno de processamento da importação de XML da Migrate.", "20", "NFS-e", 0);

            #endregion
        }
    }
}
