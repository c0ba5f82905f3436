/*
 * Printing result types: the overall status, a message and per-report entries, each carrying its
 * own status, the file names, the generated bytes or HTML, the query and a record count.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.RPT
{
    /// <summary>
    /// Retorno da impressão: a situação geral e um item por relatório gerado.
    /// </summary>
    public class RetornoImpressao
    {
        public SituacaoProcessamento situacaoProcessamentoDocumentos { get; set; }
        public string mensagemResposta { get; set; }
        /// <summary>
        /// Initialized to an empty list so entries can be added without a null check.
        /// </summary>
        public List<RetornoImpressaoDocumento> retornoImpressaoDocumento { get; set; } = new List<RetornoImpressaoDocumento>();
    }

    public class RetornoImpressaoDocumento
    {
        public SituacaoProcessamentoDocumento situacaoProcessamentoDocumento { get; set; }
        public string mensagemResposta { get; set; }
        public string nomeArquivoRPT { get; set; }
        public string nomeArquivoGerado { get; set; }
        public byte[] arquivoGerado { get; set; }
        public string arquivoGeradoHTML { get; set; }
        public string query { get; set; }
        public int quantidadeRegistro { get; set; }
    }

    public enum SituacaoProcessamento
    {
        processado = 0,
        erro = 1,
        /// <summary>
        /// Uses the HTTP status code 500 rather than the next value after erro.
        /// </summary>
        StatusExceptionInternalServerError = 500
    }

    public enum SituacaoProcessamentoDocumento
    {
        processado = 0,
        erro = 1
    }
}
