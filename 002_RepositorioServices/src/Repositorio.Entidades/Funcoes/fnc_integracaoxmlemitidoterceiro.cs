using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracaoxmlemitidoterceiro
    {
        public fnc_integracaoxmlemitidoterceiro()
        {
        }

        public fnc_integracaoxmlemitidoterceiro(System.Data.Entity.DbContext p1)
        {
        }

        public object Executar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioemissor, string pChaveacesso, int pId)
        {
            throw new NotImplementedException();
        }
    }
}
