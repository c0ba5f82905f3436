/*
 * Defines one upload status, Aguardando_Envio, stored as the value 1.
 */
namespace Repositorio.Entidades.BrabeVio
{
    public enum StatusUploadXmlIntegracaoVBLOG
    {
        Aguardando_Envio = 1
    }
}
