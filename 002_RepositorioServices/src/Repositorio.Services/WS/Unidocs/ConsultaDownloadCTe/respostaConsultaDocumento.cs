/*
 * Reply to a document query: code, message and a long request number.
 */
namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe
{
    public class respostaConsultaDocumento
    {
        public int codigo { get; set; }
        public string mensagem { get; set; }
        public long codigoRequisicaoConsulta { get; set; }
    }
}
