/*
 * Repository for pagamentoeletronicofrete_parcela entities with no members of its own. It can be
 * built without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class pagamentoeletronicofrete_parcelaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_parcela>
    {
        public pagamentoeletronicofrete_parcelaRepositorio()
        {
        }

        public pagamentoeletronicofrete_parcelaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
