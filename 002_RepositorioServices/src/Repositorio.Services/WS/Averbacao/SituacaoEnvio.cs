using System.Xml.Serialization;

namespace Repositorio.Services.WS.Averbacao
{
    /// <summary>
    /// Situação do envio da averbação: 1 pendente, 2 erro, 3 averbado.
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
