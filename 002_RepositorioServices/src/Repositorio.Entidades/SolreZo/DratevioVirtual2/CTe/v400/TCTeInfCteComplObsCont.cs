using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Observação de interesse do contribuinte (ObsCont).
    /// </summary>
    public class TCTeInfCteComplObsCont
    {
        [XmlAttribute]
        public string xCampo { get; set; }
        public string xTexto { get; set; }
    }
}
