/*
 * Passes pQuery.query to a newly built Email service's montaQuery and returns the result, without
 * disposing the service.
 */
using Repositorio.Entidades.SolreZo.Email;
using Repositorio.Services.SolreZo;

namespace SolreZo
{
    public class Email : Startup, IEmail
    {
        public MontaQueryRetorno MontaQuery(MontaQuery pQuery)
        {
            return new Repositorio.Services.SolreZo.Email(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).montaQuery(pQuery.query);
        }
    }
}
