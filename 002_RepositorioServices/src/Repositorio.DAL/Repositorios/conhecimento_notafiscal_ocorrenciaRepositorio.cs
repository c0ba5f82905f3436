/*
 * Repository over conhecimento_notafiscal_ocorrencia with inherited behaviour only. The
 * constructors either use the base default or pass the caller's DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class conhecimento_notafiscal_ocorrenciaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.conhecimento_notafiscal_ocorrencia>
    {
        public conhecimento_notafiscal_ocorrenciaRepositorio()
        {
        }

        public conhecimento_notafiscal_ocorrenciaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
