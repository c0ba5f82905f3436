/*
 * Repository for ocorrencia_filaemail entities whose behaviour all comes from RepositorioBase. It
 * can be built without arguments or around a passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class ocorrencia_filaemailRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ocorrencia_filaemail>
    {
        public ocorrencia_filaemailRepositorio()
        {
        }

        public ocorrencia_filaemailRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
