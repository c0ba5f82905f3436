namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    /// <summary>
    /// Retorno de MercadoLivreImportarHU; proximaconsulta é a página seguinte das informações fiscais do despacho.
    /// </summary>
    public class retImportarHU
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string proximaconsulta { get; set; }
    }
}
