namespace Repositorio.Util
{
    public class SimNao
    {
        public static int Nao { get; set; }
        public static int Sim { get; set; }
    }
}
