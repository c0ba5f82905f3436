namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class ItemChoiceType4
    {
        public static string CNPJ { get; set; }
        public static string CPF { get; set; }
    }
}
