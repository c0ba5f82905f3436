/*
 * Request carrying a tire brand description and the idcontaintegracaopneu it belongs to.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class envEnviarMarcaPneu
    {
        public long idcontaintegracaopneu { get; set; }
        public string descricao { get; set; }
    }
}
