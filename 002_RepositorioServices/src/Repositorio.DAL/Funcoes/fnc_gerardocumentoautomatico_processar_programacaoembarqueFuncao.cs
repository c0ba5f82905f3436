/*
 * Calls fnc_gerardocumentoautomatico_processar_programacaoembarque and returns the first result
 * row, or the default value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_programacaoembarqueFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_programacaoembarque>
    {
        public fnc_gerardocumentoautomatico_processar_programacaoembarqueFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_programacaoembarqueFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Both arguments are object, so null values are passed through unchanged.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_programacaoembarque Executar(object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_programacaoembarque", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
