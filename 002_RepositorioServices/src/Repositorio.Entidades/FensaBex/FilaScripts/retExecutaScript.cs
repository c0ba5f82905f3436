/*
 * Result of running a script: an error flag with its message.
 */
namespace Repositorio.Entidades.FensaBex.FilaScripts
{
    public class retExecutaScript
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
