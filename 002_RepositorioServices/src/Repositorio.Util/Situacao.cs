namespace Repositorio.Util
{
    public class Situacao
    {
        public static int Ativo { get; set; }
    }
}
