/*
 * Wraps fnc_wms_gera_inventariorotativo for callers that only need its effect in the database.
 * Executar forwards ten values and discards the returned rows. A third constructor hands a
 * procedure-log callback to the base instead of a DbContext.
 */
using System;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_wms_gera_inventariorotativoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_wms_gera_inventariorotativo>
    {
        public fnc_wms_gera_inventariorotativoFuncao()
        {
        }

        public fnc_wms_gera_inventariorotativoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public fnc_wms_gera_inventariorotativoFuncao(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Arguments are positional, so reordering these parameters changes which value each slot
        /// of the function receives. Only p10 has a concrete type here.
        /// </summary>
        public void Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pCnpjcpfcodigo, object pVinculo, object pDiferenciadorsequencia, object pSequencia, object pSequenciaagendamento, short p10)
        {
            ExecutarFuncao("fnc_wms_gera_inventariorotativo", pGrupo, pEmpresa, pFilial, pUnidade, pCnpjcpfcodigo, pVinculo, pDiferenciadorsequencia, pSequencia, pSequenciaagendamento, p10);
        }
    }
}
