/*
 * Result returned by the NOTFIS imports and by Gravar: an error flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML
{
    public class RetornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
