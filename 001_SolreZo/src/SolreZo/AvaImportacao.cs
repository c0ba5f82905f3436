/*
 * Runs EDI and marketplace imports. Each method parses the identifiers it receives as text and
 * hands them to a new service object built from the inherited ParametroSistema and event log
 * settings. Three different service classes all named AvaImportacao are used, told apart only by
 * their namespaces, plus ImportacaoPreFatura. A fresh service is created per call, so this class
 * keeps no state between requests.
 */
using Repositorio.Entidades.SolreZo.AvaImportacao;
using Repositorio.Entidades.Helpers.ImportacaoEDI;
using Repositorio.Services.SolreZo;
using System.ServiceModel.Web;
using Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia;
using Repositorio.Services.SolreZo.ImportacaoOcorrencia;
using Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML;
using Repositorio.Services.SolreZo.ImportacaoNotfisXML;

namespace SolreZo
{
    public class AvaImportacao : Startup, IAvaImportacao
    {
        /// <summary>
        /// The EDI and file ids are parsed as long and the user code as int, so text that does not
        /// fit throws before the service runs. The fourth argument is always null here.
        /// </summary>
        public RetornoProcessamentoArquivo ExecutarGenerica(string idImportacaoEdi, string idArquivoBinario, string codigoUsuario)
        {
            return new Repositorio.Services.SolreZo.AvaImportacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ExecutarGenerica(
                long.Parse(idImportacaoEdi)
                , long.Parse(idArquivoBinario)
                , int.Parse(codigoUsuario)
                , null
            );
        }

        /// <summary>
        /// The parameters string reaches the service unparsed, so its format is whatever that
        /// service expects.
        /// </summary>
        public RetornoProcessamentoArquivo ExecutarImportacaoDinamica(string parameters)
        {
            return new Repositorio.Services.SolreZo.AvaImportacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ExecutarImportacaoDinamica(parameters);
        }

        public Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retImportarHU MercadoLivreImportarHU(string pIDIntegracaoMercadoLivre)
        {
            return new Repositorio.Services.SolreZo.AvaImportacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).MercadoLivreImportarHU(long.Parse(pIDIntegracaoMercadoLivre));
        }

        public Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retImportarXML MercadoLivreImportarXML(string pIDIntegracaoMercadoLivre, string pIDIntegracaoMercadoLivreDetalhe)
        {
            return new Repositorio.Services.SolreZo.AvaImportacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).MercadoLivreImportarXML(long.Parse(pIDIntegracaoMercadoLivre), long.Parse(pIDIntegracaoMercadoLivreDetalhe));
        }

        /// <summary>
        /// This import and the NotfisXML import below use the AvaImportacao classes from the
        /// ImportacaoOcorrencia and ImportacaoNotfisXML namespaces. Each returns its own RetornoWS
        /// type.
        /// </summary>
        public Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.RetornoWS ExecutarImportacaoOcorrencia(string idImportacaoEdi)
        {
            return new Repositorio.Services.SolreZo.ImportacaoOcorrencia.AvaImportacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ExecutarImportacaoOcorrencia(long.Parse(idImportacaoEdi));
        }

      public Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RetornoWS ExecutarImportacaoNotfisXML(string idImportacaoEdi)
        {
            return new Repositorio.Services.SolreZo.ImportacaoNotfisXML.AvaImportacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ExecutarImportacaoNotfisXML(long.Parse(idImportacaoEdi));
        }

        /// <summary>
        /// As in ExecutarImportacaoDinamica, the raw parameters string is passed through without
        /// parsing.
        /// </summary>
        public Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS ExecutarImportacaoPreFatura(string parameters)
        {
            Repositorio.Services.SolreZo.ImportacaoPreFatura service = new Repositorio.Services.SolreZo.ImportacaoPreFatura(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            return service.ExecutarImportacao(parameters);            
        }        
    }
}
