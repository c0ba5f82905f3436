/*
 * Returns the first row of fnc_integracao_evnera_programacaoembarque_select for one id.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integracao_evnera_programacaoembarque_selectFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_programacaoembarque_select>
    {
        public fnc_integracao_evnera_programacaoembarque_selectFuncao()
        {
        }

        public fnc_integracao_evnera_programacaoembarque_selectFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The id is an int here, while the coleta and mot_cli_for lookups take a long.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_integracao_evnera_programacaoembarque_select Executar(int pIdIntegracaoProgramacaoEmbarque)
        {
            // Yields the default value when no row matches.
            return ExecutarFuncao("fnc_integracao_evnera_programacaoembarque_select", pIdIntegracaoProgramacaoEmbarque).FirstOrDefault();
        }
    }
}
