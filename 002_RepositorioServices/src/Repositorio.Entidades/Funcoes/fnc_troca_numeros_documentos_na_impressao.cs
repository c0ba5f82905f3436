/*
 * Start and end numbers to return, as ints that read 0 when unset, and a message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_troca_numeros_documentos_na_impressao
    {
        public int numeroinicialaserretornado { get; set; }
        public int numerofinalaserretornado { get; set; }
        public string mensagem { get; set; }
    }
}
