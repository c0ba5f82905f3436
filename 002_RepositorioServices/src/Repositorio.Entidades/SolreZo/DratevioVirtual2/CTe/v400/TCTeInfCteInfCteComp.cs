namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCteComp
    {
        public string chCTe { get; set; }
    }
}
