/*
 * Active state kind; Ativo is 0, so an unset value reads as Ativo.
 */
namespace Repositorio.Entidades
{
    public enum enuAtivoInativo
    {
        Ativo = 0
    }
}
