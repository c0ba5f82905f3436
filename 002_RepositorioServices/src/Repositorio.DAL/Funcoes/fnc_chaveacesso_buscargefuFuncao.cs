/*
 * Looks up fnc_chaveacesso_buscargefu for one access key, bound as @p0, and returns the first row,
 * or the default when the key yields none.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_chaveacesso_buscargefuFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_chaveacesso_buscargefu>
    {
        public fnc_chaveacesso_buscargefuFuncao()
        {
        }

        public fnc_chaveacesso_buscargefuFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_chaveacesso_buscargefu Executar(object pChaveacesso)
        {
            return ExecutarFuncao("fnc_chaveacesso_buscargefu", pChaveacesso).FirstOrDefault();
        }
    }
}
