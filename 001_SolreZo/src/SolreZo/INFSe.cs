/*
 * Declares the WCF REST contract for NFSe documents, with every operation a GET. Most identify a
 * document by the seven path segments grupo, empresa, filial, unidade, diferenciadornumero, serie
 * and numero, and return a RetornoNFSe. Others return XML text, a byte array or an array of
 * results. Because the key lives in the path, the caller must percent-encode each segment, or the
 * URL will not match the template.
 */
using Services.WS.NFSe;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface INFSe
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "Enviar/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        RetornoNFSe Enviar(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// motivo travels as a path segment, so a reason with '/' or other reserved characters must
        /// be percent-encoded, or the request matches no operation. codigoUsuario is the final
        /// segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "Cancelar/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}/{motivo}/{codigoUsuario}")]
        RetornoNFSe Cancelar(string grupo,
                    string empresa,
                    string filial,
                    string unidade,
                    string diferenciadornumero,
                    string serie,
                    string numero,
                    string motivo,
                    string codigoUsuario);

        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "Reimprimir/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        RetornoNFSe Reimprimir(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// Takes a single pID instead of the seven-segment document key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "ImportarXMLNFSeTerceiroMigrate/{pID}")]
        RetornoNFSe ImportarXMLNFSeTerceiroMigrate(string pID);

        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "ProcessarRetornoNFSe/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        RetornoNFSe ProcessarRetornoNFSe(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);


        /// <summary>
        /// Takes no document number and returns an array, so one call can yield several RetornoNFSe
        /// entries or none.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "BuscarRetornoDiretorio/{grupo}/{empresa}/{filial}/{unidade}/{codigoUsuario}")]
        RetornoNFSe[] BuscarRetornoDiretorio(string grupo, string empresa, string filial, string unidade, string codigoUsuario);

        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "ExportarDANFSe/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        RetornoNFSe ExportarDANFSe(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// Returns bytes instead of a RetornoNFSe. The serializer encodes the array in the response
        /// instead of streaming it as a binary file.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "GerarDANFSe/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        byte[] GerarDANFSe(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// The XML comes back as a string value, so the serializer escapes it inside the response
        /// rather than sending it as raw XML.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "PegarXmlEnvioPrefeitura/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        string PegarXmlEnvioPrefeitura(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// Looks the document up by chaveRPS with only grupo, empresa and filial, and drops
        /// unidade, diferenciadornumero, serie and numero.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "PegarXmlEnvioPrefeituraPorChaveRPS/{grupo}/{empresa}/{filial}/{chaveRPS}")]
        string PegarXmlEnvioPrefeituraPorChaveRPS(string grupo, string empresa, string filial,  string chaveRPS);

        /// <summary>
        /// Uses the same seven-segment key as PegarXmlEnvioPrefeitura under its own route prefix.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "PegarXmlEnvioG2KA/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        string PegarXmlEnvioG2KA(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

    }
}
