/*
 * Authentication kinds with fixed codes 0 to 3, BASIC through OAuth2.
 */
namespace Repositorio.Util
{
    public enum TipoAutenticacao
    {
        BASIC = 0,
        BearerToken = 1,
        SemAutenticacao = 2,
        OAuth2 = 3
    }
}
