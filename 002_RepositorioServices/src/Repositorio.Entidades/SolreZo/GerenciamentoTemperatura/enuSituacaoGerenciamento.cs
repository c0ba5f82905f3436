namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura
{
    public enum enuSituacaoGerenciamento
    {
        Aprovado = 0
    }
}
