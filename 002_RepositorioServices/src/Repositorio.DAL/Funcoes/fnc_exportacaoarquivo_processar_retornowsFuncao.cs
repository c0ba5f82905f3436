/*
 * Calls fnc_exportacaoarquivo_processar_retornows with two identifiers and returns the first
 * result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_exportacaoarquivo_processar_retornowsFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_exportacaoarquivo_processar_retornows>
    {
        public fnc_exportacaoarquivo_processar_retornowsFuncao()
        {
        }

        public fnc_exportacaoarquivo_processar_retornowsFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pId goes first and pId_ second. Both are object, so swapping them would not be caught at
        /// compile time.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_exportacaoarquivo_processar_retornows Executar(object pId, object pId_)
        {
            return ExecutarFuncao("fnc_exportacaoarquivo_processar_retornows", pId, pId_).FirstOrDefault();
        }
    }
}
