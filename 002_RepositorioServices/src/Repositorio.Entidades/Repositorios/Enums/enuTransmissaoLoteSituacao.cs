/*
 * Lot status codes; pendente is 1, so the default 0 is not pendente.
 */
namespace Repositorio.Entidades.Repositorios.Enums
{
    public enum enuTransmissaoLoteSituacao
    {
        pendente = 1
    }
}
