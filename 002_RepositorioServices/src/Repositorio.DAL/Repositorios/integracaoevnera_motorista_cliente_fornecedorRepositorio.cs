/*
 * Typed repository for integracaoevnera_motorista_cliente_fornecedor that declares no queries. One
 * constructor takes no arguments, and the other passes a caller's DbContext through to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoevnera_motorista_cliente_fornecedorRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor>
    {
        public integracaoevnera_motorista_cliente_fornecedorRepositorio()
        {
        }

        public integracaoevnera_motorista_cliente_fornecedorRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
