/*
 * Repository for cadastro rows, with a lookup by codigo.
 */
using Repositorio.DAL.Repositorios.Base;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class cadastroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastro>
    {
        public cadastroRepositorio()
        {
        }

        public cadastroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Filters on codigo and takes the first match. A missing code yields the default value
        /// instead of throwing.
        /// </summary>
        public Repositorio.Entidades.Repositorios.cadastro BuscarByPK(string pCnpjCpfCodigo)
        {
            return Get(x => x.codigo == pCnpjCpfCodigo).FirstOrDefault();
        }
    }
}
