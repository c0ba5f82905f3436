using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class filaexecucaoscriptRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filaexecucaoscript>
    {
        public filaexecucaoscriptRepositorio()
        {
        }

        public filaexecucaoscriptRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.FensaBex.FilaScripts.retExecutaScript ExecutarSQLCommand(object pSqlcommand)
        {
            throw new NotImplementedException();
        }
    }
}
