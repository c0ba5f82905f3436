/*
 * Runs fnc_debitodiretoautorizado_processar_importacao_arquivoedi with a user code and three
 * further values as @p0 to @p3, keeping only the first row or the default.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_debitodiretoautorizado_processar_importacao_arquivoediFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_debitodiretoautorizado_processar_importacao_arquivoedi>
    {
        public fnc_debitodiretoautorizado_processar_importacao_arquivoediFuncao()
        {
        }

        /// <summary>
        /// Shares the caller's context and leaves it open on Dispose, so several functions can use
        /// one context.
        /// </summary>
        public fnc_debitodiretoautorizado_processar_importacao_arquivoediFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_debitodiretoautorizado_processar_importacao_arquivoedi Executar(int pCodigoUsuario, object p2, object p3, object p4)
        {
            return ExecutarFuncao("fnc_debitodiretoautorizado_processar_importacao_arquivoedi", pCodigoUsuario, p2, p3, p4).FirstOrDefault();
        }
    }
}
