/*
 * Plain repository for arquivoedi_documento. It inherits everything and only forwards an optional
 * DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class arquivoedi_documentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.arquivoedi_documento>
    {
        public arquivoedi_documentoRepositorio()
        {
        }

        public arquivoedi_documentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
