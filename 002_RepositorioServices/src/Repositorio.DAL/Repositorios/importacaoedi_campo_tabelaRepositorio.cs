/*
 * Repository over importacaoedi_campo_tabela that declares only two constructors: one empty and
 * one that forwards a caller-supplied DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class importacaoedi_campo_tabelaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.importacaoedi_campo_tabela>
    {
        public importacaoedi_campo_tabelaRepositorio()
        {
        }

        public importacaoedi_campo_tabelaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
