using System.Net;

namespace System.ServiceModel.Web
{
    /// <summary>
    /// Falha de uma operação REST com o código HTTP informado. O Mono não traz esta classe do .NET Framework
    /// (System.ServiceModel.Web): sem ela, os serviços que a lançam não podem nem ser criados.
    /// </summary>
    public class WebFaultException : FaultException
    {
        public WebFaultException(HttpStatusCode pStatusCode)
            : base(pStatusCode.ToString())
        {
            StatusCode = pStatusCode;
            // Also sets the status on the current response, so this can only be built inside a web
            // operation, where WebOperationContext.Current exists.
            WebOperationContext.Current.OutgoingResponse.StatusCode = pStatusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
