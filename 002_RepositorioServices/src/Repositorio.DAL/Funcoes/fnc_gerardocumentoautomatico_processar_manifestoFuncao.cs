/*
 * Calls fnc_gerardocumentoautomatico_processar_manifesto for one entry and returns the first
 * result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Gera o manifesto do carregamento do registro de geração automática (ThreadCarregamento).
    /// </summary>
    public class fnc_gerardocumentoautomatico_processar_manifestoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_manifesto>
    {
        /// <summary>
        /// This is the only constructor, so a DbContext is required.
        /// </summary>
        public fnc_gerardocumentoautomatico_processar_manifestoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes int parameters, so neither value can be null, unlike sibling wrappers that accept
        /// object.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_manifesto Executar(int pUsuariocodigoemissor, int pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_manifesto", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
