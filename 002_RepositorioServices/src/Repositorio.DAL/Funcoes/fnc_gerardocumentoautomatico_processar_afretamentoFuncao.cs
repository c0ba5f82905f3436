/*
 * Calls fnc_gerardocumentoautomatico_processar_afretamento for one automatic-generation entry and
 * returns the first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_afretamentoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_afretamento>
    {
        public fnc_gerardocumentoautomatico_processar_afretamentoFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_afretamentoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Both values are object and are sent as issuer code, then sequence.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_afretamento Executar(object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_afretamento", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
