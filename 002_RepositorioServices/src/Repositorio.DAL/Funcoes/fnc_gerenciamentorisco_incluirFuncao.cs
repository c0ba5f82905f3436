/*
 * Calls fnc_gerenciamentorisco_incluir and returns the first result row, or the default value when
 * the result is empty.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerenciamentorisco_incluirFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerenciamentorisco_incluir>
    {
        public fnc_gerenciamentorisco_incluirFuncao()
        {
        }

        public fnc_gerenciamentorisco_incluirFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The int p1 leads and the int p11 closes. Between them, the document key, issuer code and
        /// sequence are object and may be null.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerenciamentorisco_incluir Executar(int p1, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object pUsuariocodigoemissor, object pSequencia, int p11)
        {
            return ExecutarFuncao("fnc_gerenciamentorisco_incluir", p1, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, pUsuariocodigoemissor, pSequencia, p11).FirstOrDefault();
        }
    }
}
