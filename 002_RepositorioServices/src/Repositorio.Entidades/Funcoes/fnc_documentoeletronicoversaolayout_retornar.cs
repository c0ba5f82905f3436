/*
 * Issuing settings for an electronic document. It holds the layout version and certificate serial,
 * the environment, and the issuer country and UF with its IBGE code. It also holds the contingency
 * mode and its virtual service, an error flag and message, and a nullable document type and
 * grupo-to-unidade key.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicoversaolayout_retornar
    {
        public string versaolayout { get; set; }
        public string numeroserialcertificadodigital { get; set; }
        public int ambienteemissao { get; set; }
        public string paisemissor { get; set; }
        public string ufemissor { get; set; }
        public string codigoibgeufemissor { get; set; }
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int contingencia { get; set; }
        public string servicovirtualcontingencia { get; set; }
        public int? tipodocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
    }
}
