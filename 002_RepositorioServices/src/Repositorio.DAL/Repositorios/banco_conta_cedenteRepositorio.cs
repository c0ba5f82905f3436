using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class banco_conta_cedenteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.banco_conta_cedente>
    {
        public banco_conta_cedenteRepositorio()
        {
        }

        public banco_conta_cedenteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.banco_conta_cedente BuscarContaCedente(object pGrupo, object pEmpresa, object p3, object pAgencia, object pConta, object pCodigocedente, object pModalidadecobranca)
        {
            throw new NotImplementedException();
        }
    }
}
