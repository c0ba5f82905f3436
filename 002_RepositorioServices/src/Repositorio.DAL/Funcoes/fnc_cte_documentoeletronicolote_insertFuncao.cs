/*
 * Runs fnc_cte_documentoeletronicolote_insert with eleven values bound by position as @p0 to @p10
 * and returns its first row, or the default when none is returned.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_cte_documentoeletronicolote_insertFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_cte_documentoeletronicolote_insert>
    {
        public fnc_cte_documentoeletronicolote_insertFuncao()
        {
        }

        public fnc_cte_documentoeletronicolote_insertFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_cte_documentoeletronicolote_insert Executar(int p1, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, int p9, int p10, int p11)
        {
            // The document keys sit between p1 and p9, as @p1 to @p7; reordering arguments rebinds
            // them without a compile error, since most are object.
            return ExecutarFuncao("fnc_cte_documentoeletronicolote_insert", p1, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, p9, p10, p11).FirstOrDefault();
        }
    }
}
