/*
 * Passes three values to fnc_integracaomercadolivre_processar and returns the first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integracaomercadolivre_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integracaomercadolivre_processar>
    {
        public fnc_integracaomercadolivre_processarFuncao()
        {
        }

        public fnc_integracaomercadolivre_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p1 and pQtdDocProcessarVinculoColeta are ints, while pId is object, so pId may be null
        /// or of any type. The order p1, pId, then the quantity must match the function.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_integracaomercadolivre_processar Executar(int p1, object pId, int pQtdDocProcessarVinculoColeta)
        {
            return ExecutarFuncao("fnc_integracaomercadolivre_processar", p1, pId, pQtdDocProcessarVinculoColeta).FirstOrDefault();
        }
    }
}
