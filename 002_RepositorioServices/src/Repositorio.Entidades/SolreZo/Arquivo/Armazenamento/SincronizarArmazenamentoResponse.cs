/*
 * Result of synchronizing storage: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class SincronizarArmazenamentoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
