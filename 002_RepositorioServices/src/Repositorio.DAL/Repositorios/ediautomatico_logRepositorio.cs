using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class ediautomatico_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediautomatico_log>
    {
        public ediautomatico_logRepositorio()
        {
        }

        public ediautomatico_logRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public ediautomatico_logRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public List<Repositorio.Entidades.Repositorios.ediautomatico_log> BuscarProgramacao()
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.ediautomatico_log> BuscarProgramacaoPendente()
        {
            throw new NotImplementedException();
        }
    }
}
