/*
 * Calls fnc_gerardocumentoautomatico_processar_transporte and returns the first result row, or the
 * default value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_transporteFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_transporte>
    {
        public fnc_gerardocumentoautomatico_processar_transporteFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_transporteFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Forwards the object issuer code, then the object sequence.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_transporte Executar(object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_transporte", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
