/*
 * Wraps fnc_xmlemissaonotafiscalentrada_processar_exclusao, passing a user code and a sequence to
 * the function in that order.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_xmlemissaonotafiscalentrada_processar_exclusaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_xmlemissaonotafiscalentrada_processar_exclusao>
    {
        public fnc_xmlemissaonotafiscalentrada_processar_exclusaoFuncao()
        {
        }

        public fnc_xmlemissaonotafiscalentrada_processar_exclusaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Only the first returned row is kept. An empty result yields the type's default value, so
        /// callers should check for it before use.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_xmlemissaonotafiscalentrada_processar_exclusao Executar(object pCodigousuario, object pSequencia)
        {
            return ExecutarFuncao("fnc_xmlemissaonotafiscalentrada_processar_exclusao", pCodigousuario, pSequencia).FirstOrDefault();
        }
    }
}
