namespace Repositorio.Util
{
    /// <summary>
    /// Forma da assinatura digital do XML.
    /// </summary>
    public enum TipoAssinatura
    {
        EnvelopedSignature,
        Modelo4
    }
}
