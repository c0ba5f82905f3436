/*
 * Returns every row of fnc_pef_adiantamento_frotapropria_select_documentos for the same three keys
 * the select wrapper takes: pGrupo, pEmpresa and the decimal pSequenciapef.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_select_documentosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select_documentos>
    {
        public fnc_pef_adiantamento_frotapropria_select_documentosFuncao()
        {
        }

        public fnc_pef_adiantamento_frotapropria_select_documentosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_pef_adiantamento_frotapropria_select_documentos> Executar(int pGrupo, int pEmpresa, decimal pSequenciapef)
        {
            // The list goes back as ExecutarFuncao built it, so no rows, one row or many rows can
            // reach the caller.
            return ExecutarFuncao("fnc_pef_adiantamento_frotapropria_select_documentos", pGrupo, pEmpresa, pSequenciapef);
        }
    }
}
