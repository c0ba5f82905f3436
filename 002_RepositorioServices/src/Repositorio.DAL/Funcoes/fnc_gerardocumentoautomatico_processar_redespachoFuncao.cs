/*
 * Calls fnc_gerardocumentoautomatico_processar_redespacho for one entry and returns the first
 * result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Gera o CT-e de redespacho do carregamento do registro de geração automática (ThreadRedespacho).
    /// </summary>
    public class fnc_gerardocumentoautomatico_processar_redespachoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_redespacho>
    {
        /// <summary>
        /// This is the only constructor, so a DbContext is required.
        /// </summary>
        public fnc_gerardocumentoautomatico_processar_redespachoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes int parameters, so neither value can be null.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_redespacho Executar(int pUsuariocodigoemissor, int pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_redespacho", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
