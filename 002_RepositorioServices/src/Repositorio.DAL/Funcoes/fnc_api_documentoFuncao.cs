/*
 * Fetches all rows of fnc_api_documento for the given filters; each argument becomes one command
 * parameter, in order, from @p0 to @p7.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_documentoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_documento>
    {
        public fnc_api_documentoFuncao()
        {
        }

        public fnc_api_documentoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_api_documento> Executar(int pGrupo, int pEmpresa, int pLFilial, int pLUnidade, DateTime? pLDataInicial, DateTime? pLDataFinal, int pLTipoDocumento, object pChaveacesso)
        {
            // Position sets the SQL argument, so pLDataInicial is @p4; a DateTime? without a value
            // is boxed as a null reference.
            return ExecutarFuncao("fnc_api_documento", pGrupo, pEmpresa, pLFilial, pLUnidade, pLDataInicial, pLDataFinal, pLTipoDocumento, pChaveacesso);
        }
    }
}
