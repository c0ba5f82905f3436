/*
 * Repository for gerarcoletaautomatico with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerarcoletaautomaticoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerarcoletaautomatico>
    {
        public gerarcoletaautomaticoRepositorio()
        {
        }

        public gerarcoletaautomaticoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
