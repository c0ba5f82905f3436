using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Elemento do documento do emitente da NF referenciada: CNPJ ou CPF.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType6
    {
        CNPJ,
        CPF
    }
}
