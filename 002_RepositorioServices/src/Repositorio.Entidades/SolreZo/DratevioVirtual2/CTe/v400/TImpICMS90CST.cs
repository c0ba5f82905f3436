namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMS90CST
    {
        public static string Item90 { get; set; }
    }
}
