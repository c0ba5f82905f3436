/*
 * Repository over arquivoedi_prefatura_item. The item rows use only inherited operations and the
 * two forwarding constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class arquivoedi_prefatura_itemRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.arquivoedi_prefatura_item>
    {
        public arquivoedi_prefatura_itemRepositorio()
        {
        }

        public arquivoedi_prefatura_itemRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
