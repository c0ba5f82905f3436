/*
 * Email sending situation; NaoEnviado is 0, so values that were never set read as unsent.
 */
namespace Repositorio.Entidades
{
    public enum enuSituacaoEmail
    {
        NaoEnviado = 0
    }
}
