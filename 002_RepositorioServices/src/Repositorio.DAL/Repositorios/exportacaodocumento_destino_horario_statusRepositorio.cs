/*
 * Repository for exportacaodocumento_destino_horario_status with no logic of its own; both
 * constructors only forward to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaodocumento_destino_horario_statusRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaodocumento_destino_horario_status>
    {
        public exportacaodocumento_destino_horario_statusRepositorio()
        {
        }

        public exportacaodocumento_destino_horario_statusRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
