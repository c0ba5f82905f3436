/*
 * Typed repository for logemailenviado_anexo with no queries of its own. It can be constructed
 * bare or with a DbContext forwarded to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class logemailenviado_anexoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.logemailenviado_anexo>
    {
        public logemailenviado_anexoRepositorio()
        {
        }

        public logemailenviado_anexoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
