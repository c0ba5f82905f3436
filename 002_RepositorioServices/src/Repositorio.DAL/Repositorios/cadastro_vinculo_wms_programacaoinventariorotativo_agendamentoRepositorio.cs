/*
 * Repository for cadastro_vinculo_wms_programacaoinventariorotativo_agendamento rows with only
 * inherited operations. It offers three constructors: the base default, a supplied DbContext, or
 * an Action<string> procedure-log callback passed straight to the base.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastro_vinculo_wms_programacaoinventariorotativo_agendamento>
    {
        public cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio()
        {
        }

        public cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
