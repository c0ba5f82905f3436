namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Emitente optante pelo Simples Nacional.
    /// </summary>
    public class TImpICMSSN
    {
        public TImpICMSSNIndSN indSN { get; set; }
    }
}
