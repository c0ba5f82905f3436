/*
 * Sends eight values, among them pChaveacessocte, pChaveacessonfe and the flag pLAnexarCanhoto, to
 * fnc_integracao_associarocorrenciadocumento_processar and returns its first result row.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integracao_associarocorrenciadocumento_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integracao_associarocorrenciadocumento_processar>
    {
        public fnc_integracao_associarocorrenciadocumento_processarFuncao()
        {
        }

        public fnc_integracao_associarocorrenciadocumento_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The two keys, the internal code, p5 and pObservacao are object, so any of them may be
        /// null and still compile. pLMotivoOcorrencia, pLDataOcorrencia and pLAnexarCanhoto are
        /// value types and so always carry a value.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_integracao_associarocorrenciadocumento_processar Executar(object pChaveacessocte, object pChaveacessonfe, object pCodigoocorrenciainterna, int pLMotivoOcorrencia, object p5, DateTime pLDataOcorrencia, object pObservacao, bool pLAnexarCanhoto)
        {
            return ExecutarFuncao("fnc_integracao_associarocorrenciadocumento_processar", pChaveacessocte, pChaveacessonfe, pCodigoocorrenciainterna, pLMotivoOcorrencia, p5, pLDataOcorrencia, pObservacao, pLAnexarCanhoto).FirstOrDefault();
        }
    }
}
