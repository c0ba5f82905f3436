namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMSSNIndSN
    {
        public static string Item1 { get; set; }
    }
}
