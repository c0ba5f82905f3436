using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Elemento do documento do remetente: CNPJ ou CPF.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType1
    {
        CNPJ,
        CPF
    }
}
