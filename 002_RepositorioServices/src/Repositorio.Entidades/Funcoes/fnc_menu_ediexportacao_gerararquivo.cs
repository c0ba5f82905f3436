/*
 * Error flag and message, with a file name and one line of text.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_menu_ediexportacao_gerararquivo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string nomearquivo { get; set; }
        public string linha { get; set; }
    }
}
