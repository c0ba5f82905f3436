/*
 * Outcome holder with an error flag and its accompanying message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_atualizasenha_rastreadoraconfiguracao
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
