/*
 * Result of cancelling an imported-XML document: an error flag and message, whether to averbar,
 * and the nullable grupo, empresa and sequence of that averbação.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cancelar_documento_importadoxml
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public bool averbar { get; set; }
        public int? grupoaverbacao { get; set; }
        public int? empresaaverbacao { get; set; }
        public int? sequenciaaverbacao { get; set; }
    }
}
