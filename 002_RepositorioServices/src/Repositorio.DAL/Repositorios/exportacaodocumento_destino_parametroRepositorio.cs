/*
 * Repository for exportacaodocumento_destino_parametro with no logic of its own; both constructors
 * only forward nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaodocumento_destino_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaodocumento_destino_parametro>
    {
        public exportacaodocumento_destino_parametroRepositorio()
        {
        }

        public exportacaodocumento_destino_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
