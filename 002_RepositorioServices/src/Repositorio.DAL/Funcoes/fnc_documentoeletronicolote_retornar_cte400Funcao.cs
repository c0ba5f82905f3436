/*
 * Returns every row that fnc_documentoeletronicolote_retornar_cte400 produces for a lot, as a
 * list, with no filtering on this side.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronicolote_retornar_cte400Funcao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_retornar_cte400>
    {
        public fnc_documentoeletronicolote_retornar_cte400Funcao()
        {
        }

        public fnc_documentoeletronicolote_retornar_cte400Funcao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p6 is the only object parameter and may be null. The two booleans p7 and p8 come last
        /// and keep those positions.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_retornar_cte400> Executar(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, object p6, bool p7, bool p8)
        {
            return ExecutarFuncao("fnc_documentoeletronicolote_retornar_cte400", pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, p6, p7, p8);
        }
    }
}
