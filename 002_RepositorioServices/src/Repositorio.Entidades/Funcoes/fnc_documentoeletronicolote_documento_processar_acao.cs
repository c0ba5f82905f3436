/*
 * Result of a lot document action, holding only an error flag and a message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicolote_documento_processar_acao
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
