/*
 * Typed repository over integracaoxmlemitidoterceiro_documento that inherits all access from
 * RepositorioBase. It is built with no arguments or around an existing DbContext handed to the
 * base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoxmlemitidoterceiro_documentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_documento>
    {
        public integracaoxmlemitidoterceiro_documentoRepositorio()
        {
        }

        public integracaoxmlemitidoterceiro_documentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
