namespace Repositorio.Entidades.Helpers.Enums
{
    public class XmlDocumentoEletronico
    {
        /// <summary>
        /// Situação da geração do documento (IDEE) a partir do XML incluído.
        /// </summary>
        public enum eGeradoDocumentoIDEE
        {
            NAO_PROCESSAMENTO = 0
        }

        /// <summary>
        /// Situação do cancelamento do documento (IDEE) a partir do XML incluído.
        /// </summary>
        public enum eCancelarDocumentoIDEE
        {
            NAO_PROCESSAMENTO = 0
        }
    }
}
