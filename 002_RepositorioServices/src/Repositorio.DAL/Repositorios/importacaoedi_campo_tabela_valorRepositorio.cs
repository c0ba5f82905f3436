/*
 * Binds RepositorioBase to importacaoedi_campo_tabela_valor with no added queries. It is built
 * either without arguments or with a DbContext passed to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class importacaoedi_campo_tabela_valorRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.importacaoedi_campo_tabela_valor>
    {
        public importacaoedi_campo_tabela_valorRepositorio()
        {
        }

        public importacaoedi_campo_tabela_valorRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
