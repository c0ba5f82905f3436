/*
 * Calls fnc_documentoeletronicolote_documento_processar_acao for one document and returns the
 * first result, or the default value when nothing comes back.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronicolote_documento_processar_acaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_documento_processar_acao>
    {
        public fnc_documentoeletronicolote_documento_processar_acaoFuncao()
        {
        }

        public fnc_documentoeletronicolote_documento_processar_acaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The document key parts are typed object, so callers may pass boxed values or nulls.
        /// pNumeroLote (long) and pChave (string) follow pUF and are forwarded as they are.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_documento_processar_acao Executar(object pTipodocumento, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, string pUF, long pNumeroLote, string pChave)
        {
            return ExecutarFuncao("fnc_documentoeletronicolote_documento_processar_acao", pTipodocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, pUF, pNumeroLote, pChave).FirstOrDefault();
        }
    }
}
