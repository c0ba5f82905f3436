using System.Xml.Serialization;

namespace Repositorio.Services.WS.Drateviovirtual2
{
    /// <summary>
    /// Tipo de documento do lote no retorno do DrateVioVirtual2.
    /// </summary>
    [XmlType(Namespace = "http://services.example/ediws")]
    public enum TipoDocumento
    {
        [XmlEnum("6")]
        Item6,
        [XmlEnum("12")]
        Item12,
        [XmlEnum("142")]
        Item142,
        [XmlEnum("143")]
        Item143,
        [XmlEnum("171")]
        Item171
    }
}
