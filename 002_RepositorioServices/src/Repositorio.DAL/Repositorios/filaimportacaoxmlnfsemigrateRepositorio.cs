/*
 * Repository for filaimportacaoxmlnfsemigrate with no logic of its own; both constructors only
 * forward nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filaimportacaoxmlnfsemigrateRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filaimportacaoxmlnfsemigrate>
    {
        public filaimportacaoxmlnfsemigrateRepositorio()
        {
        }

        public filaimportacaoxmlnfsemigrateRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
