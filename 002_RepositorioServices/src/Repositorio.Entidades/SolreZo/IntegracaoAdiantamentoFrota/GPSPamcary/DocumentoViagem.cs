/*
 * One document attached to a Pamcard trip: its type (CTe is the only defined type), its number as
 * text and an integer quantity.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class DocumentoViagem
    {
        [AtributoCampoPEF(Nome = "tipo")]
        public TipoDocumentoViagem tipo { get; set; }
        [AtributoCampoPEF(Nome = "numero")]
        public string numero { get; set; }
        [AtributoCampoPEF(Nome = "quantidade")]
        public int quantidade { get; set; }
    }
}
