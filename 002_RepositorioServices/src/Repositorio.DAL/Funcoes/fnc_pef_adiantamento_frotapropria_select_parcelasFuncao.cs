/*
 * Returns every row of fnc_pef_adiantamento_frotapropria_select_parcelas for pGrupo, pEmpresa and
 * pSequenciapef, with an extra int pTipo as the fourth argument.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_select_parcelasFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select_parcelas>
    {
        public fnc_pef_adiantamento_frotapropria_select_parcelasFuncao()
        {
        }

        public fnc_pef_adiantamento_frotapropria_select_parcelasFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select_parcelas> Executar(int pGrupo, int pEmpresa, decimal pSequenciapef, int pTipo)
        {
            // pTipo is passed last, after the decimal pSequenciapef, and the whole list is
            // returned.
            return ExecutarFuncao("fnc_pef_adiantamento_frotapropria_select_parcelas", pGrupo, pEmpresa, pSequenciapef, pTipo);
        }
    }
}
