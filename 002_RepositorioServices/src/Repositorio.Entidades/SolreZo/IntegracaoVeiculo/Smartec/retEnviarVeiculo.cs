/*
 * Vehicle send result: a nullable error id and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retEnviarVeiculo
    {
        public int? IdErro { get; set; }
        public string Message { get; set; }
    }
}
