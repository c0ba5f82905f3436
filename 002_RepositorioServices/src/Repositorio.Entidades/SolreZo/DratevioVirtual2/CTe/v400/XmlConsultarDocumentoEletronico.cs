using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class XmlConsultarDocumentoEletronico
    {
        public XmlConsultarDocumentoEletronico()
        {
        }

        public XmlConsultarDocumentoEletronico(object pUfemissor)
        {
        }

        public string ContentType { get; set; }
        public string EnvelopeSoapWS { get; set; }

        public System.Xml.XmlDocument GerarConsultaDocumentoEletronico(int p1, string pChaveAcessoDocumento, object pVersaolayout)
        {
            throw new NotImplementedException();
        }
    }
}
