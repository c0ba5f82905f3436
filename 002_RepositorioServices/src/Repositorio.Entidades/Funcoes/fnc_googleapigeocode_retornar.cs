/*
 * Error flag and message, an optional id, geocode and directions URL strings and an API key
 * string.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_googleapigeocode_retornar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int? idgoogleapigeocode { get; set; }
        public string urlgoogleapigeocode { get; set; }
        public string chaveapigoogle { get; set; }
        public string urlgoogleapidirections { get; set; }
    }
}
