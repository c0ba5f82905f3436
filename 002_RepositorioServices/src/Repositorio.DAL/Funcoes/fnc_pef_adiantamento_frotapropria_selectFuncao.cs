/*
 * Returns the first row of fnc_pef_adiantamento_frotapropria_select for pGrupo, pEmpresa and
 * pSequenciapef.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_selectFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select>
    {
        public fnc_pef_adiantamento_frotapropria_selectFuncao()
        {
        }

        public fnc_pef_adiantamento_frotapropria_selectFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pSequenciapef is a decimal, not an int. A call with no matching row gets the default
        /// value instead of an exception.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select Executar(int pGrupo, int pEmpresa, decimal pSequenciapef)
        {
            return ExecutarFuncao("fnc_pef_adiantamento_frotapropria_select", pGrupo, pEmpresa, pSequenciapef).FirstOrDefault();
        }
    }
}
