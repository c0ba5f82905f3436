/*
 * License validation reply: an error flag, a client-id mismatch flag, a numeric situacao, a token
 * string and a validity date-time.
 */
using System;

namespace Repositorio.Entidades.TaltaRix.APIME.Response
{
    public class retValidarLicenca
    {
        public bool erro { get; set; }
        public bool idclientenaoconfere { get; set; }
        public int situacao { get; set; }
        public string token { get; set; }
        public DateTime dtvalidade { get; set; }
    }
}
