/*
 * Binds RepositorioBase to gerenciamentoservico and offers only a parameterless constructor and
 * one that forwards a DbContext to the base.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentoservicoRepositorio : RepositorioBase<gerenciamentoservico>
    {
        public gerenciamentoservicoRepositorio()
        {
        }

        public gerenciamentoservicoRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
