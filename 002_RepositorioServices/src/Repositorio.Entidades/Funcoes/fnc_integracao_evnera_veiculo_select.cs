/*
 * Holds a single string, JsonVeiculo, that is not parsed here.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_evnera_veiculo_select
    {
        public string JsonVeiculo { get; set; }
    }
}
