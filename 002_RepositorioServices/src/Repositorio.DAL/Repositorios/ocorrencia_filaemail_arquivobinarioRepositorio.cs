/*
 * Repository for ocorrencia_filaemail_arquivobinario entities that adds nothing to
 * RepositorioBase. It can be constructed without arguments or around a caller's existing
 * DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class ocorrencia_filaemail_arquivobinarioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ocorrencia_filaemail_arquivobinario>
    {
        public ocorrencia_filaemail_arquivobinarioRepositorio()
        {
        }

        public ocorrencia_filaemail_arquivobinarioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
