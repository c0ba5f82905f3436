/*
 * Runs fnc_atualizar_esquema_auditoria for a table and its schema, bound as @p0 and @p1, and keeps
 * the first returned row or the default; extra rows are dropped.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_atualizar_esquema_auditoriaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_atualizar_esquema_auditoria>
    {
        public fnc_atualizar_esquema_auditoriaFuncao()
        {
        }

        public fnc_atualizar_esquema_auditoriaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_atualizar_esquema_auditoria Executar(object pTabela, object pSchematabela)
        {
            return ExecutarFuncao("fnc_atualizar_esquema_auditoria", pTabela, pSchematabela).FirstOrDefault();
        }
    }
}
