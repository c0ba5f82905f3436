/*
 * Typed repository for gerenciamentoservico_parametro_lista with all behaviour inherited from
 * RepositorioBase. It can be built with no arguments or with a DbContext passed to the base.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentoservico_parametro_listaRepositorio : RepositorioBase<gerenciamentoservico_parametro_lista>
    {
        public gerenciamentoservico_parametro_listaRepositorio()
        {
        }

        public gerenciamentoservico_parametro_listaRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
