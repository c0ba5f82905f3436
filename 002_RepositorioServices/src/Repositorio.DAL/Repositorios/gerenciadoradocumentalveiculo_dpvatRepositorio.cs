/*
 * Repository over gerenciadoradocumentalveiculo_dpvat that relies entirely on RepositorioBase. One
 * constructor takes nothing, and the other passes a caller-supplied DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoradocumentalveiculo_dpvatRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciadoradocumentalveiculo_dpvat>
    {
        public gerenciadoradocumentalveiculo_dpvatRepositorio()
        {
        }

        public gerenciadoradocumentalveiculo_dpvatRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
