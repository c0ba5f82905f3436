/*
 * Calls fnc_gerardocumentoautomatico_processar_mdfe and returns the first result row, or the
 * default value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_mdfeFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_mdfe>
    {
        public fnc_gerardocumentoautomatico_processar_mdfeFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_mdfeFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Forwards the issuer code and sequence, both object, in that order.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_mdfe Executar(object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_mdfe", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
