using System;
using System.Data.Entity;

namespace Repositorio.DAL.Contexto
{
    /// <summary>
    /// Unidade de trabalho: um contexto do banco compartilhado pelos repositórios e funções,
    /// com transação opcional (Begin/Commit/Rollback).
    /// </summary>
    public class Transacao : IDisposable, ITransacao
    {
        private readonly BancoContexto contexto = new BancoContexto();

        public Transacao()
        {
        }

        /// <param name="pProcedureLog">Procedimento que recebe cada comando SQL executado.</param>
        public Transacao(Action<string> pProcedureLog)
        {
            SetProcedureLog(pProcedureLog);
        }

        /// <summary>
        /// Contexto do banco de dados desta transação.
        /// </summary>
        public DbContext getContext()
        {
            return contexto;
        }

        /// <summary>
        /// Define o procedimento que recebe cada comando SQL executado (log de SQL).
        /// </summary>
        public void SetProcedureLog(Action<string> pProcedureLog)
        {
            contexto.Database.Log = pProcedureLog;
        }

        public void Begin()
        {
            contexto.TransacaoAtual = contexto.Conexao.BeginTransaction();
        }

        public void Commit()
        {
            if (contexto.TransacaoAtual != null)
            {
                contexto.TransacaoAtual.Commit();
                contexto.TransacaoAtual = null;
            }
        }

        public void Rollback()
        {
            if (contexto.TransacaoAtual != null)
            {
                contexto.TransacaoAtual.Rollback();
                contexto.TransacaoAtual = null;
            }
        }

        public void Dispose()
        {
            Rollback();
            contexto.Dispose();
        }
    }
}
