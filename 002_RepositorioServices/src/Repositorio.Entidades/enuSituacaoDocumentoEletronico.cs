/*
 * Electronic document situation; INATIVO is 0, the default value of the type.
 */
namespace Repositorio.Entidades
{
    public enum enuSituacaoDocumentoEletronico
    {
        INATIVO = 0
    }
}
