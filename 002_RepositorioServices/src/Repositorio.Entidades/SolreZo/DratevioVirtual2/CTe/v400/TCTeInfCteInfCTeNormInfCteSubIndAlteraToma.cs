using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Indicador de alteração do tomador no CT-e substituto.
    /// </summary>
    public enum TCTeInfCteInfCTeNormInfCteSubIndAlteraToma
    {
        [XmlEnum("1")]
        Item1
    }
}
