using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Retorno do cancelamento do CT-e (retCancCTe).
    /// </summary>
    public class TRetCancCTe
    {
        [XmlAttribute]
        public string versao { get; set; }
        public TRetCancCTeInfCanc infCanc { get; set; }
    }
}
