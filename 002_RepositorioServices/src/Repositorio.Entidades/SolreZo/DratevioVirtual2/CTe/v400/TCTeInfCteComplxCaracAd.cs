namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Característica adicional do transporte.
    /// </summary>
    public class TCTeInfCteComplxCaracAd
    {
        public string xCaracAd { get; set; }
    }
}
