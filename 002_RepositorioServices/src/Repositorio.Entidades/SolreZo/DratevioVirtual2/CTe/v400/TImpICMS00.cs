namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Prestação sujeita à tributação normal do ICMS.
    /// </summary>
    public class TImpICMS00
    {
        public TImpICMS00CST CST { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
    }
}
