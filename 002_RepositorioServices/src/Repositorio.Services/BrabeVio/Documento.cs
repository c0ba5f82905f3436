namespace Repositorio.Services.BrabeVio
{
    /// <summary>
    /// Tipo do documento (tipodocumento de xmldocumentoeletronico e tipodocumento).
    /// </summary>
    public enum Documento
    {
        /// <summary>
        /// These are stored tipodocumento codes. The cancel switch compares the same literal
        /// numbers.
        /// </summary>
        ConhecimentoEletronico = 6,
        NotaFiscalServico = 12,
        Pedagio = 142
    }
}
