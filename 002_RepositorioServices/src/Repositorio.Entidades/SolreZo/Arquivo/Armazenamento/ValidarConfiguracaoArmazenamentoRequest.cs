/*
 * Storage settings to validate: storage type, an optional configuration id, and the storage path.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class ValidarConfiguracaoArmazenamentoRequest
    {
        public int tipoarmazenamento { get; set; }
        public long? idconfiguracaoarmazenamento { get; set; }
        public string caminhoarmazenamento { get; set; }
    }
}
