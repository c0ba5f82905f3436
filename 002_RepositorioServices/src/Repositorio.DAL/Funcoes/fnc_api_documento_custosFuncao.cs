/*
 * Returns every row of fnc_api_documento_custos for one document identified by eight values, which
 * ExecutarFuncao binds in order as @p0 to @p7 instead of writing them into the SQL text, giving
 * SELECT * FROM fnc_api_documento_custos(@p0,...,@p7).
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_documento_custosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_documento_custos>
    {
        public fnc_api_documento_custosFuncao()
        {
        }

        public fnc_api_documento_custosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_api_documento_custos> Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object pTipodocumento)
        {
            return ExecutarFuncao("fnc_api_documento_custos", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, pTipodocumento);
        }
    }
}
