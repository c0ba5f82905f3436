/*
 * Coordinate lookup for an address: an error flag, with latitude and longitude as text.
 */
namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class BuscaLatLong
    {
        public string endereco { get; set; }
        public bool erro { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
}
