/*
 * Repository for exportacaodocumento_horario_parametro with no logic of its own; both constructors
 * only forward nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaodocumento_horario_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaodocumento_horario_parametro>
    {
        public exportacaodocumento_horario_parametroRepositorio()
        {
        }

        public exportacaodocumento_horario_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
