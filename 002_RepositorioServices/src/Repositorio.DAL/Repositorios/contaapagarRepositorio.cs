/*
 * Repository for contaapagar, adding a query for the rows of one unit that a given user has
 * marked.
 */
using Repositorio.DAL.Repositorios.Base;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class contaapagarRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.contaapagar>
    {
        public contaapagarRepositorio()
        {
        }

        public contaapagarRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Contas a pagar de adiantamento (com PEF) marcadas pelo usuário para pagamento.
        /// </summary>
        public IEnumerable<Repositorio.Entidades.Repositorios.contaapagar> ConsultarMarcados(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioMark)
        {
            // ToList runs the query immediately, so the returned sequence is a fixed snapshot even
            // though the signature says IEnumerable. Rows without sequenciapef are always
            // excluded.
            return Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade && x.usuariomark == pUsuarioMark && x.sequenciapef != null).ToList();
        }
    }
}
