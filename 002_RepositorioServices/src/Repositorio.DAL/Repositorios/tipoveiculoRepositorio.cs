/*
 * Repository for tipoveiculo entities that relies entirely on RepositorioBase, with or without a
 * passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class tipoveiculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.tipoveiculo>
    {
        public tipoveiculoRepositorio()
        {
        }

        public tipoveiculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
