/*
 * Passes a single object, pLoginRetorno, to fnc_usuario_processar_login and returns the first
 * result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_usuario_processar_loginFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_usuario_processar_login>
    {
        public fnc_usuario_processar_loginFuncao()
        {
        }

        public fnc_usuario_processar_loginFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_usuario_processar_login Executar(object pLoginRetorno)
        {
            // An empty result gives the default value, which is null for a class, so callers must
            // check it.
            return ExecutarFuncao("fnc_usuario_processar_login", pLoginRetorno).FirstOrDefault();
        }
    }
}
