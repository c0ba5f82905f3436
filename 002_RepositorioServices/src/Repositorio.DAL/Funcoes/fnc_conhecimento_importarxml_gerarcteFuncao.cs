/*
 * Runs fnc_conhecimento_importarxml_gerarcte for one access key in a group, company, branch and
 * unit, with the issuing user and an id, returning the first row or the default.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_conhecimento_importarxml_gerarcteFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_conhecimento_importarxml_gerarcte>
    {
        public fnc_conhecimento_importarxml_gerarcteFuncao()
        {
        }

        public fnc_conhecimento_importarxml_gerarcteFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_conhecimento_importarxml_gerarcte Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pUsuarioemissor, object pChaveacesso, object pId)
        {
            // pUsuarioemissor comes before pChaveacesso here, binding as @p4 and @p5.
            return ExecutarFuncao("fnc_conhecimento_importarxml_gerarcte", pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioemissor, pChaveacesso, pId).FirstOrDefault();
        }
    }
}
