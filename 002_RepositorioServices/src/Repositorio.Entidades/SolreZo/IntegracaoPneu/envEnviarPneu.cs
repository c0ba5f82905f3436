namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class envEnviarPneu
    {
        public long idcontaintegracaopneu { get; set; }
    }
}
