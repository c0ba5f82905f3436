using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class Conteudoemail_configuracao
    {
        public Conteudoemail_configuracao()
        {
        }

        public Conteudoemail_configuracao(System.Data.Entity.DbContext pCtx)
        {
        }

        public List<object> BuscarPorTipoDocumentoFinalidade(int pTipodocumento, int pFinalidadeEmail)
        {
            throw new NotImplementedException();
        }

        public string SubstituiVariaveisConteudo(int pTipodocumento, int pFinalidadeEmail, int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, int pDiferenciadorNumero, int pSerie, long pNumeroSequencia, object pCnpjCpfCodigoEmissor)
        {
            throw new NotImplementedException();
        }

        public string SubstituiVariaveisAssunto(int pTipodocumento, int pFinalidadeEmail, int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, int pDiferenciadorNumero, int pSerie, long pNumeroSequencia, object pCnpjCpfCodigoEmissor)
        {
            throw new NotImplementedException();
        }
    }
}
