/*
 * Runs fnc_exportacao_aconkn_xml for one access key and returns the first row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_exportacao_aconkn_xmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_exportacao_aconkn_xml>
    {
        /// <summary>
        /// This is the only constructor, so a DbContext is required.
        /// </summary>
        public fnc_exportacao_aconkn_xmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Returns the default value when the result is empty.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_exportacao_aconkn_xml Executar(int pGrupo, int pEmpresa, string pChaveAcesso)
        {
            return ExecutarFuncao("fnc_exportacao_aconkn_xml", pGrupo, pEmpresa, pChaveAcesso).FirstOrDefault();
        }
    }
}
