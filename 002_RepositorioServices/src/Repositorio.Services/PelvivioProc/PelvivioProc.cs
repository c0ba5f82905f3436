/*
 * Produces the PDF attachment for a queued document by sending the unit's .rpt report and the
 * document key to a WebRPT service. GerarPDF checks the layout and resolves the report path,
 * loading the unit parameters and system folder when the caller passes none. It names the file
 * after the access key or the joined key fields and wraps the returned bytes in a
 * logemailenviado_anexo. Every failure returns null with the reason in pNomeArquivo instead of
 * throwing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using DrateVio.Helpers;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.AvaWebRPT;

namespace Repositorio.Services.PelvivioProc
{
    /// <summary>
    /// Processador de e-mails de documentos: gera o PDF do documento que vai anexado ao e-mail.
    /// </summary>
    public class PelvivioProc
    {
        /// <summary>
        /// Gera pelo WebRPT o PDF do documento no leiaute pedido: o relatório é o leiaute do documento na unidade
        /// (unidade_parametro.layoutdocumento, um arquivo .rpt na pasta do sistema), impresso com a chave do documento (grupo,
        /// empresa, filial, unidade, diferenciadornumero, serie, numero). Sem os parâmetros da unidade ou a pasta do sistema,
        /// usa os da unidade do documento e a pasta do AvaProc (DrateVioCaminhoSistema). Devolve o anexo (nome e conteúdo)
        /// ou null, com o motivo em pNomeArquivo.
        /// </summary>
        public logemailenviado_anexo GerarPDF(fnc_avaproc_filaemail pDocumento, int pLayout, unidade_parametro pUnidadeParametro, string pCaminhoSistema, string pUrlWebRPT,
            out string pNomeArquivo, Transacao pTransacao, LogIncluir plog, string pUrlEDIWS = null)
        {
            // Cleared first so the out parameter is set on every path: it ends as the file name on
            // success and as the error text otherwise.
            pNomeArquivo = null;
            try
            {
                // Only the DACTE layout is accepted; any other value stops here before any lookup
                // or file access.
                if (pLayout != (int)fnc_avaproc_filaemailTemplateByFunctionParmsobjlayout.LayoutDacte)
                {
                    pNomeArquivo = $"Leiaute {pLayout} não homologado.";
                    return null;
                }

                var unidadeParametro = pUnidadeParametro ?? new unidade_parametroRepositorio(pTransacao.getContext())
                    .Find(pDocumento.Grupo, pDocumento.Empresa, pDocumento.Filial, pDocumento.Unidade, pDocumento.tipodocumento);
                if (unidadeParametro == null || string.IsNullOrEmpty(unidadeParametro.layoutdocumento))
                {
                    pNomeArquivo = $"Tipo de documento {pDocumento.tipodocumento} sem leiaute de impressão na unidade.";
                    return null;
                }

                // Path.Combine joins layoutdocumento to the system folder, so a rooted
                // layoutdocumento replaces the folder entirely.
                string caminhoSistema = pCaminhoSistema ?? new Maintenance.AvaProc("PelvivioProc", "GerarPDF", pTransacao.getContext()).DrateVioCaminhoSistema;
                string caminhoRelatorio = Path.Combine(caminhoSistema, unidadeParametro.layoutdocumento);
                // Example: with no access key, tipodocumento 5, grupo 1, empresa 2, filial 3,
                // unidade 4, diferenciador 0, serie 1 and numero 150 give "5-1-2-3-4-0-1-150.pdf".
                string nomeArquivo = (string.IsNullOrEmpty(pDocumento.ChaveAcesso)
                    ? string.Join("-", pDocumento.tipodocumento, pDocumento.Grupo, pDocumento.Empresa, pDocumento.Filial, pDocumento.Unidade, pDocumento.DiferenciadorNumero, pDocumento.Serie, pDocumento.NumeroSequencia)
                    : pDocumento.ChaveAcesso) + ".pdf";

                // The report's database connection comes from the ConnDB configuration entry. If
                // that entry is missing, this line throws, and the catch below turns the exception
                // into a null result.
                var conexao = new hConnectionString(ConfigurationManager.ConnectionStrings["ConnDB"].ProviderName, ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);
                // These seven named parameters form the print key of the single print item, each
                // sent as a string.
                var parametros = new[]
                {
                    new Param { nome = "grupo", value = Convert.ToString(pDocumento.Grupo) },
                    new Param { nome = "empresa", value = Convert.ToString(pDocumento.Empresa) },
                    new Param { nome = "filial", value = Convert.ToString(pDocumento.Filial) },
                    new Param { nome = "unidade", value = Convert.ToString(pDocumento.Unidade) },
                    new Param { nome = "diferenciadornumero", value = Convert.ToString(pDocumento.DiferenciadorNumero) },
                    new Param { nome = "serie", value = Convert.ToString(pDocumento.Serie) },
                    new Param { nome = "numero", value = Convert.ToString(pDocumento.NumeroSequencia) }
                };

                var webRPT = new WebRPT { Url = pUrlWebRPT };
                // The request carries both the .rpt bytes read from disk and its path, so a
                // missing report file throws into the catch. One print item is expected to produce
                // one PDF.
                RetSolicImp resultado = webRPT.GerarPDF(new SolicImp
                {
                    versao = "1.00",
                    RPT = new[]
                    {
                        new Rpt
                        {
                            nome = Path.GetFileName(caminhoRelatorio),
                            arquivoRPT = File.ReadAllBytes(caminhoRelatorio),
                            caminhoRPT = caminhoRelatorio,
                            conexaoBD = new ConexaoBD { servidor = conexao.Servidor, porta = Convert.ToString(conexao.Porta), banco = conexao.NomeBanco, usuario = conexao.Usuario, senha = conexao.Senha },
                            impList = new[] { new ImpItem { nomePDF = nomeArquivo, paramList = parametros } }
                        }
                    }
                });

                // A non-success status or an empty result list returns null with the service's
                // message. On success, only the first result's bytes are used.
                if (resultado.situacaoProcessamento != enumStatusRetorno.Sucesso || resultado.retImpList == null || resultado.retImpList.Length == 0)
                {
                    pNomeArquivo = resultado.mensagemRespota;
                    return null;
                }

                pNomeArquivo = nomeArquivo;
                return new logemailenviado_anexo { nomearquivo = nomeArquivo, conteudoarquivo = resultado.retImpList.First().arquivoGerado };
            }
            catch (Exception ex)
            {
                // The exception is logged and its message goes back through pNomeArquivo.
                plog.GravarLog(Enums.enuTipoLog.Error, ToString() + ".GerarPDF", ex);
                pNomeArquivo = ex.Message;
                return null;
            }
        }
    }
}
