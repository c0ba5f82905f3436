namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteIdeToma4Toma
    {
        public static string Item4 { get; set; }
    }
}
