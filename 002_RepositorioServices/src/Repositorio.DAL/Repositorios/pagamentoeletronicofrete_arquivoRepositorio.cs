/*
 * Repository for pagamentoeletronicofrete_arquivo entities with no members of its own. It can be
 * built without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class pagamentoeletronicofrete_arquivoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_arquivo>
    {
        public pagamentoeletronicofrete_arquivoRepositorio()
        {
        }

        public pagamentoeletronicofrete_arquivoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
