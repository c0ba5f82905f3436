/*
 * Repository for integracaovblog_retorno that adds one write, which inserts a row and saves in the
 * same call. It also accepts an Action<string> constructor argument, passed to RepositorioBase as
 * pProcedureLog.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class integracaovblog_retornoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaovblog_retorno>
    {
        public integracaovblog_retornoRepositorio()
        {
        }

        public integracaovblog_retornoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public integracaovblog_retornoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public void IncluirVBLOGRetorno(Repositorio.Entidades.Repositorios.integracaovblog_retorno pIntegracaovblog_retorno)
        {
            // Adicionar comes before SaveAll, so the save issued in this same call includes the
            // new row and the caller needs no separate save.
            Adicionar(pIntegracaovblog_retorno);
            SaveAll();
        }
    }
}
