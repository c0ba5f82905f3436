/*
 * Repository for filadespesaoperacional with no logic of its own; both constructors only forward
 * to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filadespesaoperacionalRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filadespesaoperacional>
    {
        public filadespesaoperacionalRepositorio()
        {
        }

        public filadespesaoperacionalRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
