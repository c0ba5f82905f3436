/*
 * Holds an arquivobinario record together with a MemoryStream in one return value.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo
{
    public class RetArquivoBinarioStream
    {
        public Repositorio.Entidades.Repositorios.arquivobinario arquivobinario { get; set; }
        public System.IO.MemoryStream arquivoStream { get; set; }
    }
}
