/*
 * Repository for GerenciadoraRisco_Configuracao that adds one query selecting configurations by
 * their importardadosauxiliares flag. Besides the usual two constructors, it can be built around
 * an Action<string> that is handed to the base as pProcedureLog.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoraRisco_ConfiguracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.GerenciadoraRisco_Configuracao>
    {
        public gerenciadoraRisco_ConfiguracaoRepositorio()
        {
        }

        public gerenciadoraRisco_ConfiguracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public gerenciadoraRisco_ConfiguracaoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public List<Repositorio.Entidades.Repositorios.GerenciadoraRisco_Configuracao> BuscarGerenciadorasAtualizar()
        {
            // Only rows whose importardadosauxiliares is exactly 1 qualify, and any other value is
            // skipped. ToList gives an empty list when nothing matches.
            return Get(x => x.importardadosauxiliares == 1).ToList();
        }
    }
}
