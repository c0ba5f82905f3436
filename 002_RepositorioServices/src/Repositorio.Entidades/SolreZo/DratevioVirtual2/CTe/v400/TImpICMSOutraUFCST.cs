namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMSOutraUFCST
    {
        public static string Item90 { get; set; }
    }
}
