/*
 * Two codes: NaoEnviado is 0, the enum default, and Erro is 1.
 */
namespace Repositorio.Util
{
    public enum enuSituacaoPEF
    {
        NaoEnviado = 0,
        Erro = 1
    }
}
