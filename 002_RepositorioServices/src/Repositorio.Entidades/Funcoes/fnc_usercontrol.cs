/*
 * A connection time as an int and a process id held as a string.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_usercontrol
    {
        public int tempo_conexao { get; set; }
        public string pid { get; set; }
    }
}
