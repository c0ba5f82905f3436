/*
 * Wraps one database function call: Executar sends the function name and its nine arguments to the
 * inherited ExecutarFuncao and keeps only the first row that comes back.
 */
using System.Linq;
using Repositorio.DAL.Funcoes;

namespace Repositorio.Entidades.Repositorios.AI
{
    public class fnc_ocorrencia_processar_integracaofusionFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_ocorrencia_processar_integracaofusion>
    {
        public fnc_ocorrencia_processar_integracaofusionFuncao()
        {
        }

        /// <summary>
        /// Hands the given DbContext to the base class, so later calls run on that context.
        /// </summary>
        public fnc_ocorrencia_processar_integracaofusionFuncao(System.Data.Entity.DbContext p1)
            : base(p1)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_ocorrencia_processar_integracaofusion Executar(int p1, int pPgrupo, int pPempresa, object pT32_seq_pedido_erp, object pT15_tipo, object pT15_dataHora, int p7, int p8, string pJson)
        {
            // The arguments go on in the order written, so they must match the database function's
            // parameter order; when no row comes back, the result is the type's default value.
            return ExecutarFuncao("dratevioi.fnc_ocorrencia_processar_integracaofusion", p1, pPgrupo, pPempresa, pT32_seq_pedido_erp, pT15_tipo, pT15_dataHora, p7, p8, pJson).FirstOrDefault();
        }
    }
}
