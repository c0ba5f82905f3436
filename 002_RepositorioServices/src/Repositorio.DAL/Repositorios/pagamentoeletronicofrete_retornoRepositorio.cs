/*
 * Repository for pagamentoeletronicofrete_retorno entities with no members of its own. It can be
 * built without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class pagamentoeletronicofrete_retornoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_retorno>
    {
        public pagamentoeletronicofrete_retornoRepositorio()
        {
        }

        public pagamentoeletronicofrete_retornoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
