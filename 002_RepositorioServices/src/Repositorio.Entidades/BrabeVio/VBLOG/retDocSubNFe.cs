namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Retorno da consulta do xml de uma NF-e.
    /// </summary>
    public class retDocSubNFe
    {
        public ControlRet Control { get; set; }
        public grupoDoc grupoDoc { get; set; }

        public static retDocSubNFe Deserialize(string pXml)
        {
            return XmlVBLOG.Desserializar<retDocSubNFe>(pXml);
        }
    }
}
