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

        public List<Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select_parcelas> Executar(object pGrupo, object pEmpresa, object pSequenciapef, int p4)
        {
            return ExecutarFuncao("fnc_pef_adiantamento_frotapropria_select_parcelas", pGrupo, pEmpresa, pSequenciapef, p4);
        }
    }
}
