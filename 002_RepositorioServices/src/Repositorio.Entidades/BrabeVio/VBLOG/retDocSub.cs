using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Retorno da consulta de CT-e autorizados: os documentos a partir do NSU pedido.
    /// </summary>
    public class retDocSub
    {
        public ControlRet Control { get; set; }
        public gZip gZip { get; set; }

        public static retDocSub Deserialize(string pXml)
        {
            return XmlVBLOG.Desserializar<retDocSub>(pXml);
        }
    }

    public class gZip
    {
        [XmlElement("Seg")]
        public List<Seg> Seg { get; set; }
    }

    /// <summary>
    /// Seguradora dos documentos do grupo (nome, CNPJ e apólice).
    /// </summary>
    public class Seg
    {
        public string xSeg { get; set; }
        public string CNPJSeg { get; set; }
        public string nApol { get; set; }
        [XmlElement("grupoDoc")]
        public List<grupoDoc> grupoDoc { get; set; }
    }
}
