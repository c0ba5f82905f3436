/*
 * Result of an XML import: error flag, message and the document's access key.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    public class retImportarXML
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string chaveacesso { get; set; }
    }
}
