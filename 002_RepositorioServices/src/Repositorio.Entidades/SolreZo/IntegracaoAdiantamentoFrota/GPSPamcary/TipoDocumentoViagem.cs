/*
 * Trip document kinds, with CTe fixed at 5; an unset DocumentoViagem.tipo holds 0, not CTe.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoDocumentoViagem
    {
        CTe = 5
    }
}
