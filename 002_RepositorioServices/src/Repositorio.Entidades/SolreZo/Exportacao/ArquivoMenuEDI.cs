namespace Repositorio.Entidades.SolreZo.Exportacao
{
    /// <summary>
    /// Arquivo EDI gerado por um menu de exportação.
    /// </summary>
    public class ArquivoMenuEDI
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string nomearquivo { get; set; }
        public byte[] conteudo { get; set; }
    }
}
