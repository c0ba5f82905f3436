namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    public class TVerDistDFe
    {
        public static string Item100 { get; set; }
    }
}
