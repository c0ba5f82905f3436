namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteVPrestComp
    {
        public string xNome { get; set; }
        public string vComp { get; set; }
    }
}
