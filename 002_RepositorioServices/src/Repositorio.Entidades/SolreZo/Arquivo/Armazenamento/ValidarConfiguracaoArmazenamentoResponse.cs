/*
 * Result of validating storage settings: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class ValidarConfiguracaoArmazenamentoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
