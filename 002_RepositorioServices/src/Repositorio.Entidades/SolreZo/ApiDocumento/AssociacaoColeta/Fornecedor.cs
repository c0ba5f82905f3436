namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Fornecedor
    {
        public string acao { get; set; }
        public string fornecedor { get; set; }
    }
}
