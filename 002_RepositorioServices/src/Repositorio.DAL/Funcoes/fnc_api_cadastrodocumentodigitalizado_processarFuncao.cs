/*
 * Calls fnc_api_cadastrodocumentodigitalizado_processar and maps every returned row onto the
 * entity of the same name.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_cadastrodocumentodigitalizado_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar>
    {
        public fnc_api_cadastrodocumentodigitalizado_processarFuncao()
        {
        }

        /// <summary>
        /// A shared context is not disposed by this object, and commands run inside that context's
        /// current transaction, if one is open.
        /// </summary>
        public fnc_api_cadastrodocumentodigitalizado_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar> Executar(string p1, object p2, object p3, object p4, object p5, object p6, object pCnpjcpf, string p8, string pLJsonEnvio)
        {
            return ExecutarFuncao("fnc_api_cadastrodocumentodigitalizado_processar", p1, p2, p3, p4, p5, p6, pCnpjcpf, p8, pLJsonEnvio);
        }
    }
}
