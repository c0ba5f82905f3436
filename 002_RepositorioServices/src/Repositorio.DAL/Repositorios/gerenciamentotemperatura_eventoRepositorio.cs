/*
 * Repository over gerenciamentotemperatura_evento that adds nothing to RepositorioBase besides a
 * parameterless constructor and one that forwards a caller's DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentotemperatura_eventoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciamentotemperatura_evento>
    {
        public gerenciamentotemperatura_eventoRepositorio()
        {
        }

        public gerenciamentotemperatura_eventoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
