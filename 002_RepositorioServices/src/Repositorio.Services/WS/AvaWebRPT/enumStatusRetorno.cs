/*
 * Processing state of AvaWebRPT replies, either Sucesso or Erro.
 */
namespace Repositorio.Services.WS.AvaWebRPT
{
    public enum enumStatusRetorno
    {
        Sucesso,
        Erro
    }
}
