/*
 * Averbação integration situation; only Inconsistente is declared, stored as 3.
 */
namespace Repositorio.Services.MapaCarga
{
    public enum enuSituacaoIntegracaoAverbacao
    {
        Inconsistente = 3
    }
}
