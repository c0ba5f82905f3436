namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe
{
    public class respostaConsultaDocumento
    {
        public int codigo { get; set; }
        public object mensagem { get; set; }
        public object codigoRequisicaoConsulta { get; set; }
    }
}
