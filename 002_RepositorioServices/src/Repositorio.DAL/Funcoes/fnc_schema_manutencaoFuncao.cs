using System.Data.Entity;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Procedimentos do schema de manutenção no SQL Server (fnc_schema_manutencao, fnc_acao_servico), chamados por ExecuteProc.
    /// </summary>
    public class fnc_schema_manutencaoFuncao : FuncaoBase<object>
    {
        public fnc_schema_manutencaoFuncao()
        {
        }

        public fnc_schema_manutencaoFuncao(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
