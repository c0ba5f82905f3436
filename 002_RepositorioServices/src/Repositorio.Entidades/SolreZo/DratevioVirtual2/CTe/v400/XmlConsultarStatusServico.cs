using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class XmlConsultarStatusServico
    {
        public XmlConsultarStatusServico()
        {
        }

        public XmlConsultarStatusServico(object pUfemissor)
        {
        }

        public string ContentType { get; set; }
        public string EnvelopeSoapWS { get; set; }

        public System.Xml.XmlDocument GerarConsultaStatusServico(int p1, object pUfemissor, object pCodigoibgeufemissor, object pVersaolayout)
        {
            throw new NotImplementedException();
        }
    }
}
