/*
 * Result holder with only a boolean erro flag and no message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_processa_macrosrastreadora
    {
        public bool erro { get; set; }
    }
}
