/*
 * Single-member enumeration: Sim is stored as 1, so 0 matches no member.
 */
namespace Repositorio.Entidades
{
    public enum enuArquivoDigitalPadrao
    {
        Sim = 1
    }
}
