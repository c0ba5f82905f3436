/*
 * Repository for fatura that finds an invoice by its five-part key and appends history lines for
 * it.
 */
using Repositorio.DAL.Repositorios.Base;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class faturaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.fatura>
    {
        public faturaRepositorio()
        {
        }

        public faturaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.fatura BuscarFaturaByPK(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            // All five key fields must match, and no matching row gives null.
            return Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade && x.sequencia == pSequencia).FirstOrDefault();
        }

        /// <summary>
        /// Registra a mensagem no histórico da fatura (fatura_historico).
        /// </summary>
        public void GravaHistorico(Repositorio.Entidades.Repositorios.fatura pFatura, string pMensagem)
        {
            // Only the invoice's five key fields are read, so pFatura must not be null. Each call
            // adds a new fatura_historico row, even when the same message was already recorded.
            Contexto.Executar("INSERT INTO fatura_historico (grupo, empresa, filial, unidade, sequencia, historico) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                pFatura.grupo, pFatura.empresa, pFatura.filial, pFatura.unidade, pFatura.sequencia, pMensagem);
        }
    }
}
