/*
 * Result of storing a file: error flag and message, the storage type and configuration id used,
 * the file bytes and the storage path.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class GravarArquivoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int tipoarmazenamento { get; set; }
        public long idconfiguracaoarmazenamento { get; set; }
        public byte[] conteudoArquivo { get; set; }
        public string caminhoarmazenamento { get; set; }
    }
}
