/*
 * Forwards eight values to the database function fnc_googleapigeocode_processar and returns its
 * first result row. The class adds nothing beyond naming the function and fixing the argument
 * order.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_googleapigeocode_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_googleapigeocode_processar>
    {
        public fnc_googleapigeocode_processarFuncao()
        {
        }

        public fnc_googleapigeocode_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Conta uma chamada à API do Google na configuração (serviço, método e máquina que chamaram).
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_googleapigeocode_processar Executar(int nomeServicoWindows, int incluirlogchamada, int exibirexcecaoservico, int idgoogleapigeocode,
            string nomeservico, string nomemetodo, string chaveapigoogle, string nomemaquina)
        {
            // Arguments go in declaration order, so the three int flags come before
            // idgoogleapigeocode and the four strings. Swapping two values of the same type
            // compiles, but sends them to the wrong function parameter.
            return ExecutarFuncao("fnc_googleapigeocode_processar", nomeServicoWindows, incluirlogchamada, exibirexcecaoservico, idgoogleapigeocode,
                nomeservico, nomemetodo, chaveapigoogle, nomemaquina).FirstOrDefault();
        }
    }
}
