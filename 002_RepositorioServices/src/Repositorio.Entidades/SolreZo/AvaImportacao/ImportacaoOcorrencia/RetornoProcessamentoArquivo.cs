namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia
{
    public class RetornoProcessamentoArquivo
    {
    }
}
