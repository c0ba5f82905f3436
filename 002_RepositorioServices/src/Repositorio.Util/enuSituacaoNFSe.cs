/*
 * Two codes: NaoEnviar is 0, the default, and Enviado is 1.
 */
namespace Repositorio.Util
{
    public enum enuSituacaoNFSe
    {
        NaoEnviar = 0,
        Enviado = 1
    }
}
