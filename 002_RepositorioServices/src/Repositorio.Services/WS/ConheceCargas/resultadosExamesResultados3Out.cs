/*
 * Holds a single string member, erroExecucao, and nothing else.
 */
namespace Repositorio.Services.WS.ConheceCargas
{
    public class resultadosExamesResultados3Out
    {
        public string erroExecucao { get; set; }
    }
}
