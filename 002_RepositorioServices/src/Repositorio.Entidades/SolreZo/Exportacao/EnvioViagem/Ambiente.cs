namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem
{
    public class Ambiente
    {
        public static Ambiente PRODUCAO { get; set; }
    }
}
