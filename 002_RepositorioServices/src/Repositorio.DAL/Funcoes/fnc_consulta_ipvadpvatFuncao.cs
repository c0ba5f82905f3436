/*
 * Calls fnc_consulta_ipvadpvat with a RENAVAM code, a due date and two integers as @p0 to @p3, and
 * returns the first row or the default.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_consulta_ipvadpvatFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_consulta_ipvadpvat>
    {
        public fnc_consulta_ipvadpvatFuncao()
        {
        }

        public fnc_consulta_ipvadpvatFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_consulta_ipvadpvat Executar(string pCodigoRenavam, DateTime pDtVencimento, int p3, int p4)
        {
            return ExecutarFuncao("fnc_consulta_ipvadpvat", pCodigoRenavam, pDtVencimento, p3, p4).FirstOrDefault();
        }
    }
}
