/*
 * Plain RepositorioBase specialisation for gerenciadoradocumentalveiculo_ipva. It declares no
 * members besides a parameterless constructor and one that forwards a given DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoradocumentalveiculo_ipvaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciadoradocumentalveiculo_ipva>
    {
        public gerenciadoradocumentalveiculo_ipvaRepositorio()
        {
        }

        public gerenciadoradocumentalveiculo_ipvaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
