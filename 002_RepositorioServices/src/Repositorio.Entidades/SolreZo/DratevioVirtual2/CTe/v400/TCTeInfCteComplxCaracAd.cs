namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteComplxCaracAd
    {
        public string xCaracAd { get; set; }
    }
}
