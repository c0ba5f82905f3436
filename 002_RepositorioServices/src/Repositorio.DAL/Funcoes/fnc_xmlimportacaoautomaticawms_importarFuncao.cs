using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Importa o XML pendente da importação automática do WMS como nota fiscal do WMS (ThreadNFWMS).
    /// </summary>
    public class fnc_xmlimportacaoautomaticawms_importarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_xmlimportacaoautomaticawms_importar>
    {
        public fnc_xmlimportacaoautomaticawms_importarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_xmlimportacaoautomaticawms_importar Executar(long pId, int pUsuario)
        {
            return ExecutarFuncao("fnc_xmlimportacaoautomaticawms_importar", pId, pUsuario).FirstOrDefault();
        }
    }
}
