/*
 * Calls the database function fnc_api_cadastrocartao_processar and copies each returned column
 * onto the matching property of the entity of the same name. Without a context, the base opens its
 * own connection and closes it on Dispose.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_cadastrocartao_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_cadastrocartao_processar>
    {
        public fnc_api_cadastrocartao_processarFuncao()
        {
        }

        public fnc_api_cadastrocartao_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_api_cadastrocartao_processar> Executar(string p1, object p2, object p3, object p4, object p5, object p6, object pCnpjcpf, string pLJsonEnvio)
        {
            return ExecutarFuncao("fnc_api_cadastrocartao_processar", p1, p2, p3, p4, p5, p6, pCnpjcpf, pLJsonEnvio);
        }
    }
}
