/*
 * Runs fnc_api_cadastromotorista_processar through FuncaoBase and returns its first row, or the
 * default if none.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_cadastromotorista_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_cadastromotorista_processar>
    {
        public fnc_api_cadastromotorista_processarFuncao()
        {
        }

        /// <summary>
        /// Shares the caller's context, so Dispose leaves it open; a null here makes the instance
        /// own a new one.
        /// </summary>
        public fnc_api_cadastromotorista_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_api_cadastromotorista_processar Executar(string pLJsonEnvio)
        {
            return ExecutarFuncao("fnc_api_cadastromotorista_processar", pLJsonEnvio).FirstOrDefault();
        }
    }
}
