/*
 * Repository for xmlcancelamentorecebido entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmlcancelamentorecebidoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmlcancelamentorecebido>
    {
        public xmlcancelamentorecebidoRepositorio()
        {
        }

        public xmlcancelamentorecebidoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
