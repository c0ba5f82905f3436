using System.Xml.Serialization;

namespace Services.WS.SolriRa
{
    /// <summary>
    /// Situação do envio à gerenciadora de risco: 1 enviado, 2 erro, 3 pendente de resultado.
    /// </summary>
    public enum SituacaoEnvio
    {
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2,
        [XmlEnum("3")]
        Item3
    }
}
