/*
 * Repository for gerenciadoratemperatura that inherits all data access from RepositorioBase, with
 * constructors for no arguments or for an existing DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoratemperaturaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciadoratemperatura>
    {
        public gerenciadoratemperaturaRepositorio()
        {
        }

        public gerenciadoratemperaturaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
