/*
 * Reads the first row that fnc_integracao_evnera_coleta_select returns for the given
 * pIdIntegracaoColeta.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integracao_evnera_coleta_selectFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_coleta_select>
    {
        public fnc_integracao_evnera_coleta_selectFuncao()
        {
        }

        public fnc_integracao_evnera_coleta_selectFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_integracao_evnera_coleta_select Executar(long pIdIntegracaoColeta)
        {
            // An id with no match gives the default value, which is null for a class, so callers
            // must check the result before using it.
            return ExecutarFuncao("fnc_integracao_evnera_coleta_select", pIdIntegracaoColeta).FirstOrDefault();
        }
    }
}
