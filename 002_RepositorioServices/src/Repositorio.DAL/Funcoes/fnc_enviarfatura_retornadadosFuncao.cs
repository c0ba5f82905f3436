/*
 * Runs fnc_enviarfatura_retornadados for one invoice key and returns the full result list.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_enviarfatura_retornadadosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_enviarfatura_retornadados>
    {
        public fnc_enviarfatura_retornadadosFuncao()
        {
        }

        public fnc_enviarfatura_retornadadosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The five key parts are object and go in group, company, branch, unit, sequence order.
        /// Nothing here checks them for null.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_enviarfatura_retornadados> Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pSequencia)
        {
            return ExecutarFuncao("fnc_enviarfatura_retornadados", pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
        }
    }
}
