namespace Repositorio.Entidades.SolreZo.Rastreadora
{
    public class tipoTeclado
    {
        public static tipoTeclado Item1 { get; set; }
        public static tipoTeclado Tecla { get; set; }
    }
}
