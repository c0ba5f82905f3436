/*
 * Serves report requests through IRPT, creating a WebRPT.RPT.RPT from the Startup settings on each
 * call. gravaParametros and imprimir return a RetornoImpressao. download runs the same imprimir
 * path with retornarArquivo forced on and streams the first generated document back as an
 * attachment through WebOperationContext. imprimir and download turn errors into a response, while
 * gravaParametros lets them propagate.
 */
using System;
using WebRPT.RPT;
using Repositorio.Entidades.SolreZo.RPT;
using System.IO;
using System.ServiceModel.Web;
using System.Linq;
using System.Net;

namespace SolreZo {
    public class RPT:Startup, IRPT {

        public RetornoImpressao gravaParametros(String idRelatorio, String idRevisaoRelatorio) {
            WebRPT.RPT.RPT rpt = new WebRPT.RPT.RPT(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
            return rpt.importarParametro(Int64.Parse(idRelatorio), Int64.Parse(idRevisaoRelatorio));
        }

        public RetornoImpressao imprimir(SolicitacaoImpressao solicitacaoImpressao) {
            try {
                WebRPT.RPT.RPT rpt = new WebRPT.RPT.RPT(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                RetornoImpressao retorno = rpt.imprimir(solicitacaoImpressao);
                return retorno;
            } catch (Exception e) {
                // Each part falls back to an empty string when null. InnerException.ToString
                // includes the inner exception's type, message and stack trace, so the reply can
                // be long.
                String messageException = e.Message == null ? "" : e.Message.ToString();
                String innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                String stackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                return new RetornoImpressao { situacaoProcessamentoDocumentos = SituacaoProcessamento.StatusExceptionInternalServerError, mensagemResposta = String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", messageException, innerException, stackTrace) };
            }
        }
        public Stream download(SolicitacaoImpressao solicitacaoImpressao) {
            Stream imageStream = null;
            try {
                // The flag is set on the incoming request object itself, before imprimir runs.
                solicitacaoImpressao.retornarArquivo = true;
                WebRPT.RPT.RPT solicitacao = new WebRPT.RPT.RPT(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                RetornoImpressao retorno = solicitacao.imprimir(solicitacaoImpressao);
                // Only the first document is sent. If the list is empty, the null result makes the
                // next line throw, which the catch turns into a 500 with a null body.
                RetornoImpressaoDocumento retornoDocumento = retorno.retornoImpressaoDocumento.FirstOrDefault();
                imageStream = new MemoryStream(retornoDocumento.arquivoGerado);
                // With nomeArquivoGerado "relatorio.pdf", the header reads attachment;
                // filename=relatorio.pdf.
                var attachmentHeader = "attachment; filename=" + retornoDocumento.nomeArquivoGerado;

                WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = attachmentHeader;
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";
            } catch (Exception) {
                imageStream = null;
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.InternalServerError;
            }

            return imageStream;
        }
    }
}
