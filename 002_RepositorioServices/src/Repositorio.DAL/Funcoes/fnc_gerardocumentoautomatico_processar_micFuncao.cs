/*
 * Calls fnc_gerardocumentoautomatico_processar_mic and returns the first result row, or the
 * default value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_micFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_mic>
    {
        public fnc_gerardocumentoautomatico_processar_micFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_micFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The issuer code goes first and the sequence second.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_mic Executar(object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_mic", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
