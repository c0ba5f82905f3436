using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_cte_automatico_ratearFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_cte_automatico_ratear>
    {
        public fnc_cte_automatico_ratearFuncao()
        {
        }

        public fnc_cte_automatico_ratearFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_cte_automatico_ratear> Executar(int p1, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object p9)
        {
            return ExecutarFuncao("fnc_cte_automatico_ratear", p1, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, p9);
        }
    }
}
