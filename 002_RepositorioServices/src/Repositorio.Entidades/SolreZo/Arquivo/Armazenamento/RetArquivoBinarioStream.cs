namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public class RetArquivoBinarioStream
    {
        public Repositorio.Entidades.Repositorios.arquivobinario arquivobinario { get; set; }
        public System.IO.MemoryStream arquivoStream { get; set; }
    }
}
