/*
 * Kinds of third-party-issued XML integration, with fixed values 1 and 2.
 */
namespace Repositorio.DAL.AcessoDadosExterno
{
    public enum enuTipoIntegracaoXMLEmitidoTerceiro
    {
        HB_BHS = 1,
        MULTICTE = 2
    }
}
