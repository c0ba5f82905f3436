using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Retorno da consulta de CT-e cancelados a partir do NSU pedido.
    /// </summary>
    public class retDocSubCanc
    {
        public ControlRet Control { get; set; }
        public gZipCanc gZip { get; set; }

        public static retDocSubCanc Deserialize(string pXml)
        {
            return XmlVBLOG.Desserializar<retDocSubCanc>(pXml);
        }
    }

    public class gZipCanc
    {
        [XmlElement("grupoDoc")]
        public List<grupoDocCanc> grupoDoc { get; set; }
    }
}
