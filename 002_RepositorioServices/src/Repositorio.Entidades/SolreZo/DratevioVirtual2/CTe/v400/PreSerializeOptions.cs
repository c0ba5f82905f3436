namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class PreSerializeOptions
    {
        public static string NoEmptyStrings { get; set; }
        public static string NoEmptySubObjects { get; set; }
        public static string NoNullsInLists { get; set; }
        public static string NoXsiNil { get; set; }
    }
}
