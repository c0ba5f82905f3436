namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura
{
    /// <summary>
    /// Situação do gerenciamento de temperatura (gerenciamentotemperatura.situacao).
    /// </summary>
    public static class enuSituacaoGerenciamento
    {
        public const int Aprovado = 3;
    }
}
