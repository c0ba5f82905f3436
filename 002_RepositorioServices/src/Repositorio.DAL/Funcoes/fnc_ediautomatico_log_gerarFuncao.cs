/*
 * Invokes fnc_ediautomatico_log_gerar with no arguments. The class also offers a constructor that
 * takes a logging callback.
 */
using System;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_ediautomatico_log_gerarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_ediautomatico_log_gerar>
    {
        public fnc_ediautomatico_log_gerarFuncao()
        {
        }

        public fnc_ediautomatico_log_gerarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The third constructor hands an Action&lt;string&gt; to FuncaoBase instead of a
        /// DbContext.
        /// </summary>
        public fnc_ediautomatico_log_gerarFuncao(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Sends only the function name and discards whatever ExecutarFuncao returns.
        /// </summary>
        public void Executar()
        {
            ExecutarFuncao("fnc_ediautomatico_log_gerar");
        }
    }
}
