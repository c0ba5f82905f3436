/*
 * Holds a single string, JsonCadastro, that is not parsed here.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_evnera_mot_cli_for_select
    {
        public string JsonCadastro { get; set; }
    }
}
