/*
 * Returns all rows of fnc_cte_automatico_ratear for one document and routine, run by a user; the
 * nine values bind in order as @p0 to @p8.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_cte_automatico_ratearFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_cte_automatico_ratear>
    {
        public fnc_cte_automatico_ratearFuncao()
        {
        }

        public fnc_cte_automatico_ratearFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_cte_automatico_ratear> Executar(int rotinaId, int grupo, int empresa, int filial, int unidade, int diferenciadornumero, int? serie, long numero, int usuario)
        {
            // serie is int?, so a missing series is boxed as a null reference and sent as @p6.
            return ExecutarFuncao("fnc_cte_automatico_ratear", rotinaId, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, usuario);
        }
    }
}
