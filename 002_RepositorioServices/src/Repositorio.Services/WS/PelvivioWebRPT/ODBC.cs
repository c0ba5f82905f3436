using System;

namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class ODBC
    {
        public static Connection findDSN(object pOdbcalternativonome)
        {
            throw new NotImplementedException();
        }
    }
}
