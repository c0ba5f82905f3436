/*
 * Returns the full list from fnc_gerardocumentoautomatico_processar_gerenciamentorisco.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_gerenciamentoriscoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_gerenciamentorisco>
    {
        public fnc_gerardocumentoautomatico_processar_gerenciamentoriscoFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_gerenciamentoriscoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes the issuer code and sequence as object, in that order.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_gerenciamentorisco> Executar(object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_gerenciamentorisco", pUsuariocodigoemissor, pSequencia);
        }
    }
}
