/*
 * Returns all rows of fnc_menu_ediexportacao_gerararquivo for pIdMenu, pGrupo, pEmpresa and
 * pUsuario. The class has only the context constructor, so it cannot be built without a DbContext.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_menu_ediexportacao_gerararquivoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_menu_ediexportacao_gerararquivo>
    {
        public fnc_menu_ediexportacao_gerararquivoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_menu_ediexportacao_gerararquivo> Executar(int pIdMenu, int pGrupo, int pEmpresa, int pUsuario)
        {
            return ExecutarFuncao("fnc_menu_ediexportacao_gerararquivo", pIdMenu, pGrupo, pEmpresa, pUsuario);
        }
    }
}
