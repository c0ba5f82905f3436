using System;
using System.Collections.Generic;

namespace Repositorio.Util
{
    public class RestCliente
    {
        public RestCliente()
        {
        }

        public RestCliente(string pStrUrl, object pPOST)
        {
        }

        public RestCliente(object p1, object pPOST, string p3)
        {
        }

        public RestCliente(string pSUrl, object pPOST, string p3, string p4)
        {
        }

        public RestCliente(string pCUrlWebService, object pPOST, object pContentType, System.Security.Cryptography.X509Certificates.X509Certificate2 pCertificado, bool p5)
        {

        }

        public string postDados { get; set; }
        public List<object> parametros { get; set; }
        public byte[] certificado { get; set; }
        public string senhaCertificado { get; set; }

        public void login(object pBASIC, object pWsoauth2clientid, object pWsoauth2clientsecret)
        {
            throw new NotImplementedException();
        }

        public RestRetorno MakeRequest(object pHttp, bool p2, System.Net.SecurityProtocolType pTls12)
        {
            throw new NotImplementedException();
        }

        public void login(object pBearerToken, object p2, object pToken, bool p4, bool p5)
        {
            throw new NotImplementedException();
        }

        public void adicionaParametro(string p1, object pApplicationkey, object pHeader)
        {
            throw new NotImplementedException();
        }

        public void adicionaParametro(RestParametro p1)
        {
            throw new NotImplementedException();
        }

        public RestRetorno MakeRequest(bool p1)
        {
            throw new NotImplementedException();
        }
    }
}
