/*
 * Returns every row of fnc_api_documento_itens for one document, passing its eleven identifying
 * values in order as command parameters @p0 to @p10.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_api_documento_itensFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_api_documento_itens>
    {
        public fnc_api_documento_itensFuncao()
        {
        }

        public fnc_api_documento_itensFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_api_documento_itens> Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pCnpjcpfcodigo, object pCnpjcpfcodigoemissor, object pDtemissao, object pSerie, object pNumero, object pTipodocumento)
        {
            // All eleven are object, so swapping two binds them to the wrong SQL argument with no
            // compile error.
            return ExecutarFuncao("fnc_api_documento_itens", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pCnpjcpfcodigo, pCnpjcpfcodigoemissor, pDtemissao, pSerie, pNumero, pTipodocumento);
        }
    }
}
