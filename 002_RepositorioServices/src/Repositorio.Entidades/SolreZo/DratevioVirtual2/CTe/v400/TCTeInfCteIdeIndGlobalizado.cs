namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteIdeIndGlobalizado
    {
        public static string Item1 { get; set; }
    }
}
