/*
 * Single member Form at code 0, which is also the enum default.
 */
namespace Repositorio.Util
{
    public enum TipoConteudoRequisicao
    {
        Form = 0
    }
}
