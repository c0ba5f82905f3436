/*
 * A file's processing result: a situation value from another namespace's enum and an error text.
 */
namespace Repositorio.Entidades.Helpers.ImportacaoEDI
{
    public class RetornoProcessamentoArquivo
    {
        public Repositorio.Entidades.SolreZo.AvaImportacao.SituacaoArquivo situacaoArquivo { get; set; }
        public string erroImportacao { get; set; }
    }
}
