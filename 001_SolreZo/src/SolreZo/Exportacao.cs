/*
 * Serves the export operations of IExportacao. Each call parses the route's text arguments into
 * numbers and hands them to a new Repositorio service, built from the parameters and event-log
 * names that the Startup constructor loads. Nothing is kept between calls, and only the EDI menu
 * file operation writes the HTTP response itself.
 */
using Repositorio.Entidades.SolreZo.Exportacao;
using Repositorio.Entidades.SolreZo.Exportacao.AconKN;
using Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem;
using System;
using System.IO;
using System.Net;
using System.ServiceModel.Web;
using System.Text;

namespace SolreZo
{
    public class Exportacao : Startup, IExportacao
    {
        /// <summary>
        /// The JSON request goes to the export service unchanged.
        /// </summary>
        public RetornoWs XmlAconKN(RequestJson pRequestJson)
        {
            return new Repositorio.Services.SolreZo.Exportacao(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).XmlAconKN(pRequestJson);
        }

        public retExportarDocumentoGerarToken ExportarDocumentoGerarToken(envExportarDocumentoGerarToken pGerarToken)
        {
            // Unlike the other operations, this one builds a LogIncluir for the SolreZo service
            // code from ParametroSistema's logDebug, logError, logWarning and logSQL values and
            // passes it to ExportacaoGerarToken.
            Repositorio.Services.Maintenance.LogIncluir log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
            return new Repositorio.Services.Helpers.ExportacaoGerarToken.ExportacaoGerarToken(log, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ExportarDocumentoGerarToken(pGerarToken);
        }

        public Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.RetornoWS ExecutarEnvioViagem(string idIntegracaoViagem)
        {
            // The id must fit Int64; otherwise long.Parse throws before the service is created.
            return new Repositorio.Services.SolreZo.EnvioViagem.Exportacao(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ExecutarEnvioViagem(long.Parse(idIntegracaoViagem));
        }

        public Stream GerarArquivoMenuEDIExportacao(string pIdMenu, string pGrupo, string pEmpresa, string pUsuario)
        {
            ArquivoMenuEDI arquivo = new Repositorio.Services.SolreZo.Exportacao(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).GerarArquivoMenuEDIExportacao(Int32.Parse(pIdMenu), Int32.Parse(pGrupo), Int32.Parse(pEmpresa), Int32.Parse(pUsuario));
            // On error the reply is a 400 whose body is the service's message as UTF-8 plain text,
            // in place of the file.
            if (arquivo.erro)
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.BadRequest;
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain; charset=utf-8";
                return new MemoryStream(Encoding.UTF8.GetBytes(arquivo.mensagem));
            }
            // On success the bytes of conteudo go as an attachment named by nomearquivo.
            WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = "attachment; filename=" + arquivo.nomearquivo;
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";
            return new MemoryStream(arquivo.conteudo);
        }

        public Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura.RetornoWS ExecutarEnviarFatura(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pSequencia)
        {
            // The five keys go through Int32.Parse, so any empty or non-numeric segment throws
            // before the invoice is sent.
            return new Repositorio.Services.SolreZo.EnviarFatura.Exportacao(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ExecutarEnviarFatura(Int32.Parse(pGrupo), Int32.Parse(pEmpresa), Int32.Parse(pFilial), Int32.Parse(pUnidade), Int32.Parse(pSequencia));
        }
    }
}
