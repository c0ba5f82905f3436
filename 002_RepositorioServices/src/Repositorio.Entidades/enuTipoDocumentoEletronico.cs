/*
 * Electronic document type with one member, ConhecimentoTransporteEletronicoOutro, which equals 0.
 */
namespace Repositorio.Entidades
{
    public enum enuTipoDocumentoEletronico
    {
        ConhecimentoTransporteEletronicoOutro = 0
    }
}
