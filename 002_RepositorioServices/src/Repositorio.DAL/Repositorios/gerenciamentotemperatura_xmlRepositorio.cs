/*
 * Typed RepositorioBase for gerenciamentotemperatura_xml without queries of its own. Construct it
 * with no arguments or around an existing DbContext given to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentotemperatura_xmlRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciamentotemperatura_xml>
    {
        public gerenciamentotemperatura_xmlRepositorio()
        {
        }

        public gerenciamentotemperatura_xmlRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
