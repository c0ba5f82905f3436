/*
 * City of a Pamcard trip origin or destination, given by a nullable IBGE code and a name.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Cidade
    {
        [AtributoCampoPEF(Nome = "ibge")]
        public int? ibge { get; set; }
        [AtributoCampoPEF(Nome = "nome")]
        public string nome { get; set; }
    }
}
