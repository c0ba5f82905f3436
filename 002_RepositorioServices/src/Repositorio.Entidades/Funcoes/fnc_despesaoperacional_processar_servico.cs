/*
 * Result holder with a boolean erro flag and a text mensagem.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_despesaoperacional_processar_servico
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
