/*
 * Repository for processarconhecimento entities that adds nothing to RepositorioBase. It can be
 * built with or without a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class processarconhecimentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.processarconhecimento>
    {
        public processarconhecimentoRepositorio()
        {
        }

        public processarconhecimentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
