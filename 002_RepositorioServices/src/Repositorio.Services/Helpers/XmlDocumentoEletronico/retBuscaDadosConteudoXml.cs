/*
 * Result of reading an electronic document XML: an error flag and message, plus the access key,
 * document type, issuer CNPJ/CPF code and layout version.
 */
namespace Repositorio.Services.Helpers.XmlDocumentoEletronico
{
    public class retBuscaDadosConteudoXml
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string chaveacesso { get; set; }
        public Repositorio.Entidades.Helpers.Enums.TipoDocumento tipodocumento { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public string versaolayout { get; set; }
    }
}
