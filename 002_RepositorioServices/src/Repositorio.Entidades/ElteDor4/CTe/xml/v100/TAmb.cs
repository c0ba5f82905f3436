namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    public class TAmb
    {
        public static string Item1 { get; set; }
        public static string Item2 { get; set; }
    }
}
