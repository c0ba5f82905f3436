/*
 * Contract block of a Pamcard trip, holding just an integer contract number.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Contrato
    {
        [AtributoCampoPEF(Nome = "numero")]
        public int numero { get; set; }
    }
}
