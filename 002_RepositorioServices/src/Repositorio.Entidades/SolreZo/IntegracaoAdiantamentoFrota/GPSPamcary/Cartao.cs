/*
 * Card block of a Pamcard trip: the card number as text and the holder's Portador data, each
 * tagged with its field name.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Cartao
    {
        [AtributoCampoPEF(Nome = "numero")]
        public string numero { get; set; }
        [AtributoCampoPEF(Nome = "portador")]
        public Portador portador { get; set; }
    }
}
