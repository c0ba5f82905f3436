/*
 * Advance administrators. The codes are not sequential: Target is 173.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota
{
    public enum Administradora
    {
        GPSPamcary = 0,
        Target = 173,
        Extratta = 2
    }
}
