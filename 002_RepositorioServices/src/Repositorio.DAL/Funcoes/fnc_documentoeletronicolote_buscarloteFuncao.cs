/*
 * Runs fnc_documentoeletronicolote_buscarlote and returns its whole result list to the caller.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronicolote_buscarloteFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_buscarlote>
    {
        public fnc_documentoeletronicolote_buscarloteFuncao()
        {
        }

        public fnc_documentoeletronicolote_buscarloteFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// All seven arguments are value types, so none can be null. The lot size pQtdCTePorLote,
        /// the day count and the boolean flag are forwarded unchanged; nothing here checks or
        /// adjusts them.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_buscarlote> Executar(int p1, int pGrupo, int pEmpresa, int pFilial, int pQtdCTePorLote, int pDiaAnteriorProcessarDocumento, bool pProcessarSomenteTipoInclusaoEspecifica)
        {
            return ExecutarFuncao("fnc_documentoeletronicolote_buscarlote", p1, pGrupo, pEmpresa, pFilial, pQtdCTePorLote, pDiaAnteriorProcessarDocumento, pProcessarSomenteTipoInclusaoEspecifica);
        }
    }
}
