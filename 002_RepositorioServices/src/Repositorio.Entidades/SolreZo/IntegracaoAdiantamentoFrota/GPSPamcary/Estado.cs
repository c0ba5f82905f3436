/*
 * State of a Pamcard trip origin or destination, given only by name.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Estado
    {
        [AtributoCampoPEF(Nome = "nome")]
        public string nome { get; set; }
    }
}
