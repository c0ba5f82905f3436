using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class auditoriadetalhe_controleRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.auditoriadetalhe_controle>
    {
        public auditoriadetalhe_controleRepositorio()
        {
        }

        public auditoriadetalhe_controleRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public auditoriadetalhe_controleRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public void AtualizarEstruturaTabela()
        {
            throw new NotImplementedException();
        }
    }
}
