using System.Data.Entity;
using System.Linq;
using Repositorio.Entidades.Funcoes;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Exclusão de registros antigos de uma tabela, em lotes, e manutenção da tabela depois da exclusão.
    /// </summary>
    public class fnc_delecaodinamica_registroFuncao : FuncaoBase<fnc_delecaodinamica_registro>
    {
        public fnc_delecaodinamica_registroFuncao(DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Exclui até pQuantidade registros da tabela com pCampoData anterior a pDias dias atrás e que atendam à condição.
        /// </summary>
        /// <param name="pCondicao">Condição adicional já preparada para um literal SQL (aspas e barras duplicadas).</param>
        public fnc_delecaodinamica_registro Executar(string pTabela, string pCampoData, int pDias, int pQuantidade, string pCondicao)
        {
            return ExecuteProc("fnc_delecaodinamica_registro", "'" + pTabela.Replace("'", "''") + "'", "'" + pCampoData.Replace("'", "''") + "'",
                pDias.ToString(), pQuantidade.ToString(), "'" + pCondicao + "'").FirstOrDefault();
        }

        public void ExecutarVacuumANALYZE(string pTabela)
        {
            Contexto.Executar("VACUUM ANALYZE " + pTabela);
        }

        public void ExecutarVacuumFULL(string pTabela)
        {
            Contexto.Executar("VACUUM FULL " + pTabela);
        }

        public void ExecutarREINDEX(string pTabela)
        {
            Contexto.Executar("REINDEX TABLE " + pTabela);
        }
    }
}
