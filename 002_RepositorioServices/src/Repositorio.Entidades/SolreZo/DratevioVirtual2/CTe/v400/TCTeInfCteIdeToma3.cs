namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteIdeToma3
    {
        public string toma { get; set; }
    }
}
