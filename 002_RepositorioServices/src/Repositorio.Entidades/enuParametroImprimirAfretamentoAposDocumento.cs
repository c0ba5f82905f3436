/*
 * Single option Nao equal to 0, so a default value already means Nao.
 */
namespace Repositorio.Entidades
{
    public enum enuParametroImprimirAfretamentoAposDocumento
    {
        Nao = 0
    }
}
