using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Repositorio.DAL.Contexto;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Base das funções do banco (fnc_*): cada função tem uma classe fnc_xFuncao com o seu Executar,
    /// e o retorno é montado em T (Repositorio.Entidades.Funcoes.fnc_x).
    /// </summary>
    public abstract class FuncaoBase<T> : IDisposable
    {
        protected readonly BancoContexto Contexto;
        private readonly bool bContextoProprio;

        protected FuncaoBase()
            : this((DbContext)null)
        {
        }

        protected FuncaoBase(DbContext pContexto)
        {
            bContextoProprio = pContexto == null;
            Contexto = (BancoContexto)(pContexto ?? new BancoContexto());
        }

        /// <param name="pProcedureLog">Procedimento que recebe cada comando SQL executado.</param>
        protected FuncaoBase(Action<string> pProcedureLog)
            : this((DbContext)null)
        {
            Contexto.Database.Log = pProcedureLog;
        }

        /// <summary>
        /// Executa a função com os parâmetros já escritos em SQL ("NULL", "'texto'", "10", ...).
        /// </summary>
        public List<T> ExecuteProc(string pFuncao, params string[] pParametros)
        {
            return Contexto.Consultar<T>("SELECT * FROM " + pFuncao + "(" + string.Join(",", pParametros) + ")");
        }

        /// <summary>
        /// Executa a função com os parâmetros já escritos em SQL, montando o retorno no tipo pedido.
        /// </summary>
        public List<TRetorno> ExecuteProc<TRetorno>(string pFuncao, params string[] pParametros)
        {
            return Contexto.Consultar<TRetorno>("SELECT * FROM " + pFuncao + "(" + string.Join(",", pParametros) + ")");
        }

        /// <summary>
        /// Executa a função com os valores passados como parâmetros do comando.
        /// </summary>
        protected List<T> ExecutarFuncao(string pFuncao, params object[] pParametros)
        {
            return Contexto.Consultar<T>("SELECT * FROM " + pFuncao + "(" + string.Join(",", pParametros.Select((x, i) => "@p" + i)) + ")", pParametros);
        }

        public void Dispose()
        {
            if (bContextoProprio)
            {
                Contexto.Dispose();
            }
        }
    }
}
