/*
 * Holds the NOTFIS documents parsed from a web service reply and stores each one through a
 * database function on the caller's transaction context. It counts the accepted documents for the
 * result message.
 */
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Repositorios;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML
{
    /// <summary>
    /// Documentos NOTFIS (XML) devolvidos pela plataforma.
    /// </summary>
    public class RetNotfisXML
    {
        public List<DocumentoNotfisXML> documentos { get; set; }

        /// <summary>
        /// Grava cada NOTFIS pela fnc_coleta_processar_importacao_arquivoedi_notfis_xml; para no primeiro recusado.
        /// </summary>
        public RetornoWS Gravar(Repositorio.DAL.Contexto.Transacao pTransacao, cadastrointegracao pCadastroIntegracao, ediimportacao pEdiImportacao)
        {
            int quantidade = 0;
            using (var funcao = new fnc_coleta_processar_importacao_arquivoedi_notfis_xmlFuncao(pTransacao.getContext()))
            {
                // A null documentos list is treated as empty, which gives success with '0 NOTFIS
                // importado(s).'
                foreach (DocumentoNotfisXML documento in documentos ?? new List<DocumentoNotfisXML>())
                {
                    var resultado = funcao.Executar(pCadastroIntegracao.grupo, pCadastroIntegracao.empresa, pEdiImportacao.id, documento.id, documento.xml);
                    if (resultado.erro)
                    {
                        // Documents stored before the refused one are not rolled back here. The
                        // message names the failing id, for example 'NOTFIS 42: ...'.
                        return new RetornoWS { erro = true, mensagem = string.Format("NOTFIS {0}: {1}", documento.id, resultado.mensagem) };
                    }
                    quantidade++;
                }
            }
            return new RetornoWS { erro = false, mensagem = string.Format("{0} NOTFIS importado(s).", quantidade) };
        }
    }

    /// <summary>
    /// One downloaded document: the id appears in error messages, and the xml is passed unchanged
    /// to the function.
    /// </summary>
    public class DocumentoNotfisXML
    {
        public string id { get; set; }
        public string xml { get; set; }
    }
}
