/*
 * Query filter holding the supplier's starting sequence as text.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class Filtro
    {
        public string fornecedor_sequencia_inicial { get; set; }
    }
}
