/*
 * Repository over armazenamentosincronizacao with no members of its own beyond two constructors
 * that defer to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class armazenamentosincronizacaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.armazenamentosincronizacao>
    {
        public armazenamentosincronizacaoRepositorio()
        {
        }

        public armazenamentosincronizacaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
