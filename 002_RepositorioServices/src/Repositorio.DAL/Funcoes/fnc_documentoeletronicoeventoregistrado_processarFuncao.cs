/*
 * Sends twenty values to fnc_documentoeletronicoeventoregistrado_processar and returns only the
 * first result row, or the default value when the result is empty.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronicoeventoregistrado_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronicoeventoregistrado_processar>
    {
        public fnc_documentoeletronicoeventoregistrado_processarFuncao()
        {
        }

        public fnc_documentoeletronicoeventoregistrado_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Registra o evento do documento (pCamposAdicionais vai à função em JSON).
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_documentoeletronicoeventoregistrado_processar Executar(string p1, int p2, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object p10, int p11, int p12, int p13, string pXEvento, int p15, int p16, DateTime? pDhRegEvento, int pNSequenciaEvento, object pId, Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.envFncDocEleEventoRegCamposAdicionais pCamposAdicionais)
        {
            // The ternary sends a real null when there are no additional fields, because
            // SerializeObject(null) would produce the text "null" instead. pDhRegEvento is
            // nullable, so a missing timestamp is also sent as null. Values follow the function
            // name in the order written here, so adding or moving a parameter changes what each
            // position receives.
            return ExecutarFuncao("fnc_documentoeletronicoeventoregistrado_processar", p1, p2, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, p10, p11, p12, p13, pXEvento, p15, p16, pDhRegEvento, pNSequenciaEvento, pId,
                pCamposAdicionais == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(pCamposAdicionais)).FirstOrDefault();
        }
    }
}
