namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    /// <summary>
    /// Erro devolvido pela API do Mercado Livre.
    /// </summary>
    public class retError
    {
        public string message { get; set; }
        public string error { get; set; }
        public int status { get; set; }
    }
}
