/*
 * Declares the WCF REST contract for the lookup operations. Every operation except BuscaLatLong is
 * an HTTP GET, and its UriTemplate maps each path segment onto the string parameter of the same
 * name, starting with grupo and empresa. The Bare body style means each result object is
 * serialized as the whole response body, not wrapped in an element named after the operation. The
 * WCF web runtime handles routing, binding and serialization, so the implementing class only
 * receives the strings.
 */
using Repositorio.Entidades.SolreZo.Cadastro;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface ICadastro
    {
        /// <summary>
        /// Each variable takes exactly one path piece. A birth date sent with literal slashes, such
        /// as 01/02/2000, would form extra segments and fail to match this template.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Cadastro/{grupo}/{empresa}/{cnpjCpfCodigo}/{dataNascimento}")]
        Repositorio.Entidades.SolreZo.Cadastro.Cadastro Cadastros(string grupo, string empresa, string cnpjCpfCodigo, string dataNascimento);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Veiculo/{grupo}/{empresa}/{UF}/{placa}/{renavam}/{chassi}")]
        Repositorio.Entidades.SolreZo.Cadastro.Veiculo Veiculo(string grupo, string empresa, string UF, string placa, string renavam, string chassi);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaANTT/{grupo}/{empresa}/{cnpjCpfCodigo}/{RNTRC}")]
        Repositorio.Entidades.SolreZo.Cadastro.ANTT ConsultaANTT(string grupo, string empresa, string cnpjCpfCodigo, string RNTRC);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaCEP/{grupo}/{empresa}/{CEP}")]
        Repositorio.Entidades.SolreZo.Cadastro.CEP ConsultaCEP(string grupo, string empresa, string CEP);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaINSSDATAPREV/{grupo}/{empresa}/{CNPJ}")]
        Repositorio.Entidades.SolreZo.Cadastro.INSSDATAPREV ConsultaINSSDATAPREV(string grupo, string empresa, string CNPJ);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ObrigatoriedadeNfeFull/{grupo}/{empresa}/{CNPJ}/{IE}/{UF}")]
        Repositorio.Entidades.SolreZo.Cadastro.ObrigatoriedadeNfe ObrigatoriedadeNfeFull(string grupo, string empresa, string CNPJ, string IE, string UF);

        /// <summary>
        /// The trailing star segment takes the rest of the path, so Localizacao/g/e/1/2/rua/a/b
        /// binds componentesConsulta to a/b, keeping its slashes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Localizacao/{grupo}/{empresa}/{latitude}/{longitude}/{enderecoConsulta}/{*componentesConsulta}")]
        Repositorio.Entidades.SolreZo.Cadastro.Localizacao Localizacao(string grupo, string empresa, string latitude, string longitude, string enderecoConsulta, string componentesConsulta);

        /// <summary>
        /// This is the only POST operation here. The JSON body is itself the array of BuscaLatLong
        /// items, and a list of the same type comes back as JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json , ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "BuscaLatLong")]
        List<BuscaLatLong> BuscaLatLong(List<BuscaLatLong> buscaLatLong);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "BuscaXML/{grupo}/{empresa}/{chaveacesso}")]
        BuscaXmlRetorno BuscaXML(string grupo, string empresa, string chaveacesso);
    }
}
