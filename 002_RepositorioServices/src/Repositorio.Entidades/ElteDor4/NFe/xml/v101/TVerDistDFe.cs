namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    public class TVerDistDFe
    {
        public static string Item100 { get; set; }
    }
}
