namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMS20CST
    {
        public static string Item20 { get; set; }
    }
}
