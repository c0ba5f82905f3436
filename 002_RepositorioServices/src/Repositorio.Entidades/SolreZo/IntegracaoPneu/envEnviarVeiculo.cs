/*
 * Request carrying a vehicle plate and the idcontaintegracaopneu it belongs to.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class envEnviarVeiculo
    {
        public long idcontaintegracaopneu { get; set; }
        public string placa { get; set; }
    }
}
