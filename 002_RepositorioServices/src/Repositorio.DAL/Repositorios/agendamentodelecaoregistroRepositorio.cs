/*
 * Repository for agendamentodelecaoregistro, referenced through the entity namespace import. It
 * defines only the default constructor and one that forwards a DbContext to the base.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class agendamentodelecaoregistroRepositorio : RepositorioBase<agendamentodelecaoregistro>
    {
        public agendamentodelecaoregistroRepositorio()
        {
        }

        public agendamentodelecaoregistroRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
