/*
 * Plain repository for conhecimento_documentoanterior, the table that the subcontratação lookup in
 * conhecimentoRepositorio joins through. It only forwards constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class conhecimento_documentoanteriorRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.conhecimento_documentoanterior>
    {
        public conhecimento_documentoanteriorRepositorio()
        {
        }

        public conhecimento_documentoanteriorRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
