/*
 * Result of finding a web service URL: an error flag, a message and the URL.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2
{
    public class localizarUrlWSSefaz
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string urlwebservice { get; set; }
    }
}
