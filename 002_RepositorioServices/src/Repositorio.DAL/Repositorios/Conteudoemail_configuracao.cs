/*
 * Repository over the e-mail content configuration entity, with a lookup by document type and
 * finalidade.
 */
using System.Collections.Generic;
using System.Linq;
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    /// <summary>
    /// Conteúdo de e-mail configurado por tipo de documento e finalidade (conteudoemail_configuracao).
    /// </summary>
    public class Conteudoemail_configuracao : RepositorioBase<Repositorio.Entidades.Repositorios.Conteudoemail_configuracao>
    {
        /// <summary>
        /// There is no parameterless overload here, so this repository always works on a context
        /// supplied by the caller.
        /// </summary>
        public Conteudoemail_configuracao(System.Data.Entity.DbContext pCtx)
            : base(pCtx)
        {
        }

        /// <summary>
        /// Both ids must match, and the query runs at once through ToList. Several rows can match,
        /// and no match gives an empty list rather than null.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.Conteudoemail_configuracao> BuscarPorTipoDocumentoFinalidade(int pTipodocumento, int pFinalidadeEmail)
        {
            return Get(x => x.tipodocumento == pTipodocumento && x.idconteudoemailfinalidade == pFinalidadeEmail).ToList();
        }

        public string SubstituiVariaveisConteudo(int pTipodocumento, int pFinalidadeEmail, int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero, int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor)
        {
            throw new System.NotImplementedException();
        }

        public string SubstituiVariaveisAssunto(int pTipodocumento, int pFinalidadeEmail, int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero, int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor)
        {
            throw new System.NotImplementedException();
        }
    }
}
