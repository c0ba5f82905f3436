/*
 * Reply of consultaDocumento: status code, message and the long request number.
 */
namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe
{
    public class respostaConsultaDocumento
    {
        public int codigo { get; set; }
        public string mensagem { get; set; }
        public long codigoRequisicaoConsulta { get; set; }
    }
}
