/*
 * Repository for integracaoxmlemitidoterceiro_xml declaring no queries, only a parameterless
 * constructor and one that passes a caller's DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoxmlemitidoterceiro_xmlRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml>
    {
        public integracaoxmlemitidoterceiro_xmlRepositorio()
        {
        }

        public integracaoxmlemitidoterceiro_xmlRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
