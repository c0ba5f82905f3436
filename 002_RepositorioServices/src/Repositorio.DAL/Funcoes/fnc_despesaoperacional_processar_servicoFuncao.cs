/*
 * Returns all rows of fnc_despesaoperacional_processar_servico for a user, group, company,
 * document branch and unit, and an id, passing the six values in order as @p0 to @p5.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_despesaoperacional_processar_servicoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_despesaoperacional_processar_servico>
    {
        /// <summary>
        /// Creates and owns a new context, released when the instance is disposed.
        /// </summary>
        public fnc_despesaoperacional_processar_servicoFuncao()
        {
        }

        public fnc_despesaoperacional_processar_servicoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_despesaoperacional_processar_servico> Executar(object pUsuariocodigo, object pGrupo, object pEmpresa, object pFilialdocumento, object pUnidadedocumento, object pId)
        {
            return ExecutarFuncao("fnc_despesaoperacional_processar_servico", pUsuariocodigo, pGrupo, pEmpresa, pFilialdocumento, pUnidadedocumento, pId);
        }
    }
}
