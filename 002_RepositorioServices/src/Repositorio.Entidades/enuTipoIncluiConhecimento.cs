/*
 * Inclusion mode with explicit codes: IDEE 0, IDEE_Manual 1, IDEE_Viagem_Manual 2, Serie 3.
 */
namespace Repositorio.Entidades
{
    public enum enuTipoIncluiConhecimento
    {
        IDEE = 0,
        IDEE_Manual = 1,
        IDEE_Viagem_Manual = 2,
        Serie = 3
    }
}
