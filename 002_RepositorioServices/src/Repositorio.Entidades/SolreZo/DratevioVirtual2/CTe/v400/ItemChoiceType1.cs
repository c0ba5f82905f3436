namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class ItemChoiceType1
    {
        public static string CNPJ { get; set; }
        public static string CPF { get; set; }
    }
}
