/*
 * Lists the rows of fnc_usercontrol for a user name, and ends a database session by process id
 * with the PostgreSQL function pg_terminate_backend.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_usercontrolFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_usercontrol>
    {
        public fnc_usercontrolFuncao()
        {
        }

        public fnc_usercontrolFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_usercontrol> Executar(string pUser)
        {
            return ExecutarFuncao("fnc_usercontrol", pUser);
        }

        /// <summary>
        /// Encerra a sessão (processo) do banco.
        /// </summary>
        public void Encerrar(string pPid)
        {
            // pPid is a string cast to integer in SQL, so a non-numeric value fails in the
            // database. The boolean result is discarded.
            Contexto.Consultar<bool>("SELECT pg_terminate_backend(@p0::integer)", pPid);
        }
    }
}
