/*
 * Electronic fence result: error flag, points as one string, error message.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class RetornoCercaEletronica
    {
        public bool erro { get; set; }
        public string pontos { get; set; }
        public string mensagemErro { get; set; }
    }
}
