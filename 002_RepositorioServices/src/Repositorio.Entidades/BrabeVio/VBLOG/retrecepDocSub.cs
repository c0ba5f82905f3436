namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Retorno do upload dos CT-e de subcontratação: um RetDoc por CT-e enviado.
    /// </summary>
    public class retrecepDocSub
    {
        public grupoDoc grupoDoc { get; set; }

        public static retrecepDocSub Deserialize(string pXml)
        {
            return XmlVBLOG.Desserializar<retrecepDocSub>(pXml);
        }
    }
}
