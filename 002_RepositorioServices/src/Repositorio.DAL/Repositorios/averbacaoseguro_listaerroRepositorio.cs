/*
 * Plain repository for averbacaoseguro_listaerro. Everything comes from RepositorioBase, reached
 * through the default constructor or one taking a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class averbacaoseguro_listaerroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.averbacaoseguro_listaerro>
    {
        public averbacaoseguro_listaerroRepositorio()
        {
        }

        public averbacaoseguro_listaerroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
