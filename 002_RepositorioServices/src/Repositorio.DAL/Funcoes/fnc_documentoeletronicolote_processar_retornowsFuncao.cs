/*
 * Sends the webservice return data for a lot to fnc_documentoeletronicolote_processar_retornows
 * and returns the first result row, or the default value when the result is empty.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronicolote_processar_retornowsFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows>
    {
        public fnc_documentoeletronicolote_processar_retornowsFuncao()
        {
        }

        public fnc_documentoeletronicolote_processar_retornowsFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Two similar parameters need care: pXMotivo (object) goes eighth and pXMotivo_ (string)
        /// goes eleventh, so swapping them changes what the function receives. pDhRecbto, pCStat
        /// and pNumeroProtocolo are nullable, so callers can pass null for any of them.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows Executar(object pGrupo, object pEmpresa, string pUF, object pTipoDocumento, long pNumeroLote, string pChave, int p7, object pXMotivo, DateTime? pDhRecbto, int? pCStat, string pXMotivo_, long? pNumeroProtocolo, string pHashProtocolo, string pJsonassinaturaamazon, string pNumeroidentificadorsephaz)
        {
            return ExecutarFuncao("fnc_documentoeletronicolote_processar_retornows", pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChave, p7, pXMotivo, pDhRecbto, pCStat, pXMotivo_, pNumeroProtocolo, pHashProtocolo, pJsonassinaturaamazon, pNumeroidentificadorsephaz).FirstOrDefault();
        }
    }
}
