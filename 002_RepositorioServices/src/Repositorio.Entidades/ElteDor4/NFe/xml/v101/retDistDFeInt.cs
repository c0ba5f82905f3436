using System.IO;
using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    /// <summary>
    /// Retorno do pedido de distribuição: situação, último NSU entregue, maior NSU do interessado e os documentos.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class retDistDFeInt
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string ultNSU { get; set; }
        public string maxNSU { get; set; }
        public retDistDFeIntLoteDistDFeInt loteDistDFeInt { get; set; }

        public static retDistDFeInt Deserialize(string pXml)
        {
            using (var leitor = new StringReader(pXml))
            {
                return (retDistDFeInt)new XmlSerializer(typeof(retDistDFeInt)).Deserialize(leitor);
            }
        }
    }
}
