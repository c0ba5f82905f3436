/*
 * Repository for arquivoedi_prefatura rows, with nothing beyond the default and
 * DbContext-forwarding constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class arquivoedi_prefaturaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.arquivoedi_prefatura>
    {
        public arquivoedi_prefaturaRepositorio()
        {
        }

        public arquivoedi_prefaturaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
