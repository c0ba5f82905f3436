/*
 * Electronic document status; its single member, AUTORIZADO_USO, is 0, the type's default.
 */
namespace Repositorio.Entidades
{
    public enum enuStatusDocumentoEletronico
    {
        AUTORIZADO_USO = 0
    }
}
