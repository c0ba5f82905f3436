namespace Repositorio.Entidades.Helpers.Enums
{
    public class XmlDocumentoEletronico
    {
        public static string eGeradoDocumentoIDEE { get; set; }
        public static string eCancelarDocumentoIDEE { get; set; }
    }
}
