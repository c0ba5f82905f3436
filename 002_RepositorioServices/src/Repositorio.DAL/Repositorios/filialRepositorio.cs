/*
 * Repository for filial whose one lookup passes group, company and branch, in that order, as the
 * composite key to the base Find.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filialRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filial>
    {
        public filialRepositorio()
        {
        }

        public filialRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.filial BuscarByPK(int pGrupo, int pEmpresa, int pFilial)
        {
            return Find(pGrupo, pEmpresa, pFilial);
        }
    }
}
