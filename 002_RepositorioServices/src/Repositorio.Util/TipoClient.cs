/*
 * HTTP client kinds, codes 0 to 10; names differing only in case, such as HttpClient and
 * Httpclient, are distinct values.
 */
namespace Repositorio.Util
{
    public enum TipoClient
    {
        http = 0,
        HttpClient = 1,
        Json = 2,
        Httpclient = 3,
        HttpWebRequest = 4,
        WEB_REQUEST = 5,
        Client = 6,
        WebClient = 7,
        RestSharp = 8,
        RestRequest = 9,
        WebService = 10
    }
}
