/*
 * Runs fnc_coleta_processar_importarxml for one access key within a group, company, branch and
 * unit, with a user code and an id, and returns the first row or the default.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_coleta_processar_importarxmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_coleta_processar_importarxml>
    {
        public fnc_coleta_processar_importarxmlFuncao()
        {
        }

        public fnc_coleta_processar_importarxmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_coleta_processar_importarxml Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pChaveacesso, object pCodigousuario, object pId)
        {
            // The seven values bind as @p0 to @p6 by position.
            return ExecutarFuncao("fnc_coleta_processar_importarxml", pGrupo, pEmpresa, pFilial, pUnidade, pChaveacesso, pCodigousuario, pId).FirstOrDefault();
        }
    }
}
