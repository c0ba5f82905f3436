/*
 * One message type, EnvioDocumentoSubcontratacao, with explicit value 1; no other member is
 * defined.
 */
namespace Repositorio.Services.XML.NFe.v3_10
{
    public enum TipoMensagemVblog
    {
        EnvioDocumentoSubcontratacao = 1
    }
}
