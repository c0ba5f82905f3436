/*
 * Runs fnc_api_cadastrofornecedor_processar with the JSON text as @p0 and keeps only the first row
 * returned, or the default when there is none.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_cadastrofornecedor_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_cadastrofornecedor_processar>
    {
        /// <summary>
        /// Opens a context of its own, which Dispose releases.
        /// </summary>
        public fnc_api_cadastrofornecedor_processarFuncao()
        {
        }

        public fnc_api_cadastrofornecedor_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_api_cadastrofornecedor_processar Executar(string pLJsonEnvio)
        {
            return ExecutarFuncao("fnc_api_cadastrofornecedor_processar", pLJsonEnvio).FirstOrDefault();
        }
    }
}
