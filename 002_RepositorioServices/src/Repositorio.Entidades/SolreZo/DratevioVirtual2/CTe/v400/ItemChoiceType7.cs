using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Documento do tomador contribuinte do ICMS no CT-e substituto: NF ou NF-e.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType7
    {
        refNF,
        refNFe
    }
}
