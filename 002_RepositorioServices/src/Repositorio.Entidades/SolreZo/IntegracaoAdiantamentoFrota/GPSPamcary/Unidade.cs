/*
 * Business unit of a Pamcard request, identified only by its Documento.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Unidade
    {
        [AtributoCampoPEF(Nome = "documento")]
        public Documento documento { get; set; }
    }
}
