using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios.InterfaceDratevio
{
    public class ProcessarConhecimentoFilial
    {
        public ProcessarConhecimentoFilial()
        {
        }

        public ProcessarConhecimentoFilial(Repositorio.Services.Maintenance.ZaldeTor pParametroSistema, string pCUrlWebService, string pCUrlWebServiceSolreZo)
        {
        }

        public void ThreadBuscaNumeroDocCTE(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<Repositorio.Entidades.Repositorios.conhecimento> pLstDoc)
        {
            throw new NotImplementedException();
        }
    }
}
