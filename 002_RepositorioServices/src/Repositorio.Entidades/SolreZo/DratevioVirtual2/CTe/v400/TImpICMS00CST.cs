namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMS00CST
    {
        public static string Item00 { get; set; }
    }
}
