/*
 * Repository for rastreadora_veiculo entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class rastreadora_veiculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.rastreadora_veiculo>
    {
        public rastreadora_veiculoRepositorio()
        {
        }

        public rastreadora_veiculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
