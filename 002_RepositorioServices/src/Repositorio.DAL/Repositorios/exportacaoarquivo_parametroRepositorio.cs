/*
 * Repository for exportacaoarquivo_parametro with no logic of its own; both constructors only
 * forward nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaoarquivo_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaoarquivo_parametro>
    {
        public exportacaoarquivo_parametroRepositorio()
        {
        }

        public exportacaoarquivo_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
