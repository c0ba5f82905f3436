namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class ItemChoiceType7
    {
        public static string refNF { get; set; }
        public static string refNFe { get; set; }
    }
}
