/*
 * Environment codes, with production as 1 and homologation as 2, fixed as their integer values.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public enum Ambiente
    {
        Producao = 1,
        Homologacao = 2
    }
}
