/*
 * Holds exported XML as text. The nested Tipoxml names two kinds: Cancelamento 1 and Emissao 2.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronico_exportarxml
    {
        public string conteudoxml { get; set; }

        public enum Tipoxml
        {
            Cancelamento = 1,
            Emissao = 2
        }
    }
}
