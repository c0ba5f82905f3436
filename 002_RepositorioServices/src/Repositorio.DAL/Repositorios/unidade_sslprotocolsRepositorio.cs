/*
 * Repository for unidade_sslprotocols entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class unidade_sslprotocolsRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.unidade_sslprotocols>
    {
        public unidade_sslprotocolsRepositorio()
        {
        }

        public unidade_sslprotocolsRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
