namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMS60CST
    {
        public static string Item60 { get; set; }
    }
}
