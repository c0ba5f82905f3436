using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class auditoriadetalhe_controleRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.auditoriadetalhe_controle>
    {
        public auditoriadetalhe_controleRepositorio()
        {
        }

        public auditoriadetalhe_controleRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public auditoriadetalhe_controleRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Marca as tabelas auditadas como modificadas, para que a estrutura de auditoria de cada uma seja refeita
        /// (fnc_atualizar_esquema_auditoria) depois de uma troca de versão do sistema.
        /// </summary>
        public void AtualizarEstruturaTabela()
        {
            Contexto.Executar("UPDATE auditoriadetalhe_controle SET modificado = true WHERE ativo");
        }
    }
}
