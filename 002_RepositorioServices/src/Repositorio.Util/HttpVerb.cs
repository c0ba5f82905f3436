/*
 * Names the two HTTP methods, GET and POST, as enum values.
 */
namespace Repositorio.Util
{
    public enum HttpVerb
    {
        GET,
        POST
    }
}
