/*
 * Reads the first row that fnc_integracao_evnera_mot_cli_for_select returns for pIdIntegracao.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integracao_evnera_mot_cli_for_selectFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select>
    {
        public fnc_integracao_evnera_mot_cli_for_selectFuncao()
        {
        }

        public fnc_integracao_evnera_mot_cli_for_selectFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select Executar(long pIdIntegracao)
        {
            // Extra rows are discarded, and an empty result yields the default value (null for a
            // class) instead of throwing as First would.
            return ExecutarFuncao("fnc_integracao_evnera_mot_cli_for_select", pIdIntegracao).FirstOrDefault();
        }
    }
}
