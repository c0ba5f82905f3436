/*
 * A person's document for Pamcard: its number as text and a TipoDocumentoPessoa giving its kind.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Documento
    {
        [AtributoCampoPEF(Nome = "numero")]
        public string numero { get; set; }
        [AtributoCampoPEF(Nome = "tipo")]
        public TipoDocumentoPessoa tipo { get; set; }
    }
}
