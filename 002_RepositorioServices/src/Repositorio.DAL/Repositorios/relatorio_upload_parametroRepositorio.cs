/*
 * Repository for relatorio_upload_parametro entities that adds nothing to RepositorioBase; it can
 * only be built around a DbContext.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class relatorio_upload_parametroRepositorio : RepositorioBase<relatorio_upload_parametro>
    {
        public relatorio_upload_parametroRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
