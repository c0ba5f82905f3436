/*
 * Query-result reply with a code, a status, a message and the file codes.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe
{
    public class respostaResultadoConsulta
    {
        public int codigo { get; set; }
        public int statusRequisicaoConsulta { get; set; }
        public string mensagem { get; set; }
        /// <summary>
        /// Items are written as repeated codigoArquivos elements with no wrapping array element.
        /// </summary>
        [XmlElement("codigoArquivos")]
        public long?[] codigoArquivos { get; set; }
    }
}
