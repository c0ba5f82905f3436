/*
 * Runs fnc_geradados_macrorastreadora and returns the first result row, or the default value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_geradados_macrorastreadoraFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_geradados_macrorastreadora>
    {
        public fnc_geradados_macrorastreadoraFuncao()
        {
        }

        public fnc_geradados_macrorastreadoraFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes three ints (group, company and tracker id) and forwards them in that order.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_geradados_macrorastreadora Executar(int pGrupo, int pEmpresa, int pIdRastreadora)
        {
            return ExecutarFuncao("fnc_geradados_macrorastreadora", pGrupo, pEmpresa, pIdRastreadora).FirstOrDefault();
        }
    }
}
