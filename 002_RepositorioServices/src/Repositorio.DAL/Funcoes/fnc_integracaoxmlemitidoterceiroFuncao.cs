using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Gera a nota fiscal de saída a partir do xml importado (o retorno tem a forma do de fnc_conhecimento_importarxml_gerarcte).
    /// </summary>
    public class fnc_integracaoxmlemitidoterceiro : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_conhecimento_importarxml_gerarcte>
    {
        public fnc_integracaoxmlemitidoterceiro(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_conhecimento_importarxml_gerarcte Executar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioemissor, string pChaveacesso, int pId)
        {
            return ExecutarFuncao("fnc_integracaoxmlemitidoterceiro", pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioemissor, pChaveacesso, pId).FirstOrDefault();
        }
    }
}
