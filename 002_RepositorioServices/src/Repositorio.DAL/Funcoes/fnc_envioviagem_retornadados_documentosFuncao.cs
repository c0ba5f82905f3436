/*
 * Returns the whole list from fnc_envioviagem_retornadados_documentos.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_envioviagem_retornadados_documentosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_envioviagem_retornadados_documentos>
    {
        public fnc_envioviagem_retornadados_documentosFuncao()
        {
        }

        public fnc_envioviagem_retornadados_documentosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Same parameters as fnc_envioviagem_retornadadosFuncao.Executar. Unlike that method, it
        /// keeps every row instead of the first one.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_envioviagem_retornadados_documentos> Executar(object pGrupo, object pEmpresa, object pDiferenciadornumero, long p4, object pTipodocumento)
        {
            return ExecutarFuncao("fnc_envioviagem_retornadados_documentos", pGrupo, pEmpresa, pDiferenciadornumero, p4, pTipodocumento);
        }
    }
}
