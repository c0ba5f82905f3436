/*
 * Repository for filaexecucaoscript that runs a queued SQL command and reports the outcome as a
 * retExecutaScript instead of throwing.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class filaexecucaoscriptRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filaexecucaoscript>
    {
        public filaexecucaoscriptRepositorio()
        {
        }

        public filaexecucaoscriptRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Executa o comando do script; a falha volta com erro e a mensagem do banco.
        /// </summary>
        public Repositorio.Entidades.FensaBex.FilaScripts.retExecutaScript ExecutarSQLCommand(object pSqlcommand)
        {
            try
            {
                // The object is turned into text with Convert.ToString and run as is on the
                // context.
                Contexto.Executar(Convert.ToString(pSqlcommand));
                return new Repositorio.Entidades.FensaBex.FilaScripts.retExecutaScript();
            }
            catch (Exception ex)
            {
                // Any exception is caught, and its message is returned with erro set to true.
                // Callers must therefore inspect the result rather than expect an exception.
                return new Repositorio.Entidades.FensaBex.FilaScripts.retExecutaScript { erro = true, mensagem = ex.Message };
            }
        }
    }
}
