/*
 * Repository for ocorrencia_emailconfiguracao entities with no members of its own. Its only
 * constructor requires a DbContext.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class ocorrencia_emailconfiguracaoRepositorio : RepositorioBase<ocorrencia_emailconfiguracao>
    {
        public ocorrencia_emailconfiguracaoRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
