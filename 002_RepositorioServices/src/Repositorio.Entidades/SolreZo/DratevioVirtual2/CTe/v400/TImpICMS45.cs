namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// ICMS isento, não tributado ou diferido.
    /// </summary>
    public class TImpICMS45
    {
        public TImpICMS45CST CST { get; set; }
    }
}
