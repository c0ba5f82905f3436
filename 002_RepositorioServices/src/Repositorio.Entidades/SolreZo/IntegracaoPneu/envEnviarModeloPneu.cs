namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class envEnviarModeloPneu
    {
        public long idcontaintegracaopneu { get; set; }
    }
}
