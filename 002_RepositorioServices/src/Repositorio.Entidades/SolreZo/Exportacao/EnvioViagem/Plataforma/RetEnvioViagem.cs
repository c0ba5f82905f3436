namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class RetEnvioViagem
    {
        public string body { get; set; }
    }
}
