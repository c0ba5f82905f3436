/*
 * Reply to a vehicle send: an error flag plus message text.
 */
namespace Repositorio.Services.SolreZo.IntegracaoPneu.Aferineu
{
    public class retEnviarVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
