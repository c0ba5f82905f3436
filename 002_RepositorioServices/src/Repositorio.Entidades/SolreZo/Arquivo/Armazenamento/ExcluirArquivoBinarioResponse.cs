/*
 * Result of deleting a stored binary file: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class ExcluirArquivoBinarioResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
