/*
 * Result of processing a registered event: an error flag, a message and a nullable sequence.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicoeventoregistrado_processar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public long? sequencia { get; set; }
    }
}
