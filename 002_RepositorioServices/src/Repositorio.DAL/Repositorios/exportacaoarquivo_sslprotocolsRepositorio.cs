/*
 * Repository for exportacaoarquivo_sslprotocols with no logic of its own; both constructors only
 * forward nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaoarquivo_sslprotocolsRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaoarquivo_sslprotocols>
    {
        public exportacaoarquivo_sslprotocolsRepositorio()
        {
        }

        public exportacaoarquivo_sslprotocolsRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
