/*
 * Writes one log row through fnc_gerardocumentoautomatico_log_processar. The base is typed with
 * object because no result is read back.
 */
using System;
using System.Data.Entity;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Grava o log de uma etapa da emissão automática de documentos (LogIncluir.GravarLogDocumentoAutomatico).
    /// </summary>
    public class fnc_gerardocumentoautomatico_log_processarFuncao : FuncaoBase<object>
    {
        public fnc_gerardocumentoautomatico_log_processarFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_log_processarFuncao(DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The first seven values are required. The document key, pCnpjCpfCodigoEmissor and
        /// pDtEmissao can be null.
        /// </summary>
        public void Executar(long pSequenciaAutomatica, int pRotinaEmissaoAutomatica, int pCodigoServico, int pTipoLog, string pRotina, string pMensagem, int pUsuario
            , int? pTipoDocumento, int? pGrupo, int? pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero
            , int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor, DateTime? pDtEmissao)
        {
            // Seventeen values are sent in declaration order, and whatever ExecutarFuncao returns
            // is discarded.
            ExecutarFuncao("fnc_gerardocumentoautomatico_log_processar", pSequenciaAutomatica, pRotinaEmissaoAutomatica, pCodigoServico, pTipoLog, pRotina, pMensagem, pUsuario
                , pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao);
        }
    }
}
