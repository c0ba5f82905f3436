/*
 * Result of processing a web service return: error and message, a flag to synchronize by access
 * key, the documents held as one string, and a nullable document status.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicolote_processar_retornows
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public bool sincronizarporchaveacesso { get; set; }
        public string jsdocumentos { get; set; }
        public int? situacaodocumento { get; set; }
    }
}
