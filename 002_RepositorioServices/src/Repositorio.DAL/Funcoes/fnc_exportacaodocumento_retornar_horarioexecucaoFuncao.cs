/*
 * Returns the full list from fnc_exportacaodocumento_retornar_horarioexecucao.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_exportacaodocumento_retornar_horarioexecucaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_exportacaodocumento_retornar_horarioexecucao>
    {
        public fnc_exportacaodocumento_retornar_horarioexecucaoFuncao()
        {
        }

        public fnc_exportacaodocumento_retornar_horarioexecucaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes a single object argument, p1, and forwards it unchanged.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_exportacaodocumento_retornar_horarioexecucao> Executar(object p1)
        {
            return ExecutarFuncao("fnc_exportacaodocumento_retornar_horarioexecucao", p1);
        }
    }
}
