/*
 * Calls fnc_evnera_coletafinalizar_processar and returns the first result row, or the default
 * value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_evnera_coletafinalizar_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_evnera_coletafinalizar_processar>
    {
        public fnc_evnera_coletafinalizar_processarFuncao()
        {
        }

        public fnc_evnera_coletafinalizar_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes the seven document key parts plus p8, all as object, and forwards them in this
        /// order.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_evnera_coletafinalizar_processar Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object p8)
        {
            return ExecutarFuncao("fnc_evnera_coletafinalizar_processar", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, p8).FirstOrDefault();
        }
    }
}
