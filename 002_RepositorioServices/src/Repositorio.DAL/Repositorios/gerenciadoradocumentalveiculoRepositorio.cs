/*
 * Typed repository for gerenciadoradocumentalveiculo with no queries of its own. It is
 * constructible with no arguments or with a DbContext that is forwarded to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoradocumentalveiculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciadoradocumentalveiculo>
    {
        public gerenciadoradocumentalveiculoRepositorio()
        {
        }

        public gerenciadoradocumentalveiculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
