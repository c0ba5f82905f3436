/*
 * Repository for blob_empresa with only inherited behaviour and constructors that forward to the
 * base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class blob_empresaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.blob_empresa>
    {
        public blob_empresaRepositorio()
        {
        }

        public blob_empresaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
