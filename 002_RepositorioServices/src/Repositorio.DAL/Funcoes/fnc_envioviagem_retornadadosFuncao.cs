/*
 * Calls fnc_envioviagem_retornadados and returns the first result row, or the default value when
 * the result is empty.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_envioviagem_retornadadosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_envioviagem_retornadados>
    {
        public fnc_envioviagem_retornadadosFuncao()
        {
        }

        public fnc_envioviagem_retornadadosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p4 is the only strongly typed value (long). It sits between the number differentiator
        /// and the document type.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_envioviagem_retornadados Executar(object pGrupo, object pEmpresa, object pDiferenciadornumero, long p4, object pTipodocumento)
        {
            return ExecutarFuncao("fnc_envioviagem_retornadados", pGrupo, pEmpresa, pDiferenciadornumero, p4, pTipodocumento).FirstOrDefault();
        }
    }
}
