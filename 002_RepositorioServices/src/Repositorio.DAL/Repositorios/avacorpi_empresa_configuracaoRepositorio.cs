/*
 * Repository for avacorpi_empresa_configuracao rows. No queries are added, and the constructors
 * either use the base default or pass a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class avacorpi_empresa_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.avacorpi_empresa_configuracao>
    {
        public avacorpi_empresa_configuracaoRepositorio()
        {
        }

        public avacorpi_empresa_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
