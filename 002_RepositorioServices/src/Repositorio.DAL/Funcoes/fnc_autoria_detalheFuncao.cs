/*
 * Returns all rows of fnc_autoria_detalhe for one value of a table in a schema, with three flags;
 * the six values are bound in order as @p0 to @p5, so p3 is @p2 and pSchematabela is @p5.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_autoria_detalheFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_autoria_detalhe>
    {
        public fnc_autoria_detalheFuncao()
        {
        }

        public fnc_autoria_detalheFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_autoria_detalhe> Executar(long pVValor, object pTabela, bool p3, bool pExcluirRegistroAuditoriaCopia, bool pGravarComandoSQLOrigem, object pSchematabela)
        {
            return ExecutarFuncao("fnc_autoria_detalhe", pVValor, pTabela, p3, pExcluirRegistroAuditoriaCopia, pGravarComandoSQLOrigem, pSchematabela);
        }
    }
}
