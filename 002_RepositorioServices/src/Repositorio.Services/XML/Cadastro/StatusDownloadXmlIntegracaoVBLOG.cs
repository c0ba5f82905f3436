/*
 * Single status value, 1; the enum defines no other member.
 */
namespace Repositorio.Services.XML.Cadastro
{
    public enum StatusDownloadXmlIntegracaoVBLOG
    {
        Nao_Realizado = 1
    }
}
