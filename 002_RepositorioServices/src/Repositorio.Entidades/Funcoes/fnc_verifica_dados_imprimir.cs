/*
 * Holds only a message string.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_verifica_dados_imprimir
    {
        public string mensagem { get; set; }
    }
}
