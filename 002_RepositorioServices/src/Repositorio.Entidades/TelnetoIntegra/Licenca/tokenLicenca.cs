/*
 * License token payload: an optional client id, a product id, a CNPJ, an integer bloq value and a
 * validity date-time.
 */
using System;

namespace Repositorio.Entidades.TelnetoIntegra.Licenca
{
    public class tokenLicenca
    {
        public long? idCli { get; set; }
        public int idProd { get; set; }
        public string cnpj { get; set; }
        public int bloq { get; set; }
        public DateTime dtval { get; set; }
    }
}
