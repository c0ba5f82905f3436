using System.Collections.Generic;

namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe
{
    public class respostaResultadoConsulta
    {
        public int codigo { get; set; }
        public int statusRequisicaoConsulta { get; set; }
        public object mensagem { get; set; }
        public List<long?> codigoArquivos { get; set; }
    }
}
