/*
 * Returns the full list from fnc_enviarfatura_retornadados_documentos for one origin document.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_enviarfatura_retornadados_documentosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_enviarfatura_retornadados_documentos>
    {
        public fnc_enviarfatura_retornadados_documentosFuncao()
        {
        }

        public fnc_enviarfatura_retornadados_documentosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The seven origin-document key parts are all object and are sent in the order group,
        /// company, branch, unit, number differentiator, series, sequence number. Because every
        /// slot has the same type, the compiler cannot catch two arguments swapped at the call
        /// site.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_enviarfatura_retornadados_documentos> Executar(object pGrupodocumentoorigem, object pEmpresadocumentoorigem, object pFilialdocumentoorigem, object pUnidadedocumentoorigem, object pDiferenciadornumerodocumentoorigem, object pSeriedocumentoorigem, object pNumerosequenciadocumentoorigem)
        {
            return ExecutarFuncao("fnc_enviarfatura_retornadados_documentos", pGrupodocumentoorigem, pEmpresadocumentoorigem, pFilialdocumentoorigem, pUnidadedocumentoorigem, pDiferenciadornumerodocumentoorigem, pSeriedocumentoorigem, pNumerosequenciadocumentoorigem);
        }
    }
}
