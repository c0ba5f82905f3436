/*
 * Repository for bank cedente accounts, adding a lookup by a seven-part key.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class banco_conta_cedenteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.banco_conta_cedente>
    {
        public banco_conta_cedenteRepositorio()
        {
        }

        public banco_conta_cedenteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The seven values go to Find in exactly this order. That order must stay aligned with the
        /// key order the base uses for this entity, or lookups will miss.
        /// </summary>
        public Repositorio.Entidades.Repositorios.banco_conta_cedente BuscarContaCedente(int pGrupo, int pEmpresa, int pBanco, string pAgencia, string pConta, string pCodigoCedente, string pModalidadeCobranca)
        {
            return Find(pGrupo, pEmpresa, pBanco, pAgencia, pConta, pCodigoCedente, pModalidadeCobranca);
        }
    }
}
