using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracaoxmlemitidoterceiro_log
    {
        public fnc_integracaoxmlemitidoterceiro_log()
        {
        }

        public fnc_integracaoxmlemitidoterceiro_log(System.Data.Entity.DbContext p1)
        {
        }

        public void Executar(int pGrupo, int pEmpresa, int pFilial, int p4, string pChaveacesso, string pMensagemLog)
        {
            throw new NotImplementedException();
        }
    }
}
