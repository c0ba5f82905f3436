/*
 * Error flag and message, plus an id that may be absent.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_filaimportacaoxmlnfsemigrate_processar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public long? id { get; set; }
    }
}
