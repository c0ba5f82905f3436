/*
 * Repository for estado_parametrodocumentoeletronico with no logic of its own; both constructors
 * only forward nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class estado_parametrodocumentoeletronicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.estado_parametrodocumentoeletronico>
    {
        public estado_parametrodocumentoeletronicoRepositorio()
        {
        }

        public estado_parametrodocumentoeletronicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
