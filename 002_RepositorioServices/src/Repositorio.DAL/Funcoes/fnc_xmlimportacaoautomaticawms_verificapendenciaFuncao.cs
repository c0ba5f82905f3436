/*
 * Wraps fnc_xmlimportacaoautomaticawms_verificapendencia. Unlike the single-row wrappers above, it
 * returns every row the function yields.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_xmlimportacaoautomaticawms_verificapendenciaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_xmlimportacaoautomaticawms_verificapendencia>
    {
        public fnc_xmlimportacaoautomaticawms_verificapendenciaFuncao()
        {
        }

        public fnc_xmlimportacaoautomaticawms_verificapendenciaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The list from ExecutarFuncao is handed back as is. The two int keys go first, then p3,
        /// p4 and p5 in that order.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_xmlimportacaoautomaticawms_verificapendencia> Executar(int pGrupo, int pEmpresa, object p3, object p4, object p5)
        {
            return ExecutarFuncao("fnc_xmlimportacaoautomaticawms_verificapendencia", pGrupo, pEmpresa, p3, p4, p5);
        }
    }
}
