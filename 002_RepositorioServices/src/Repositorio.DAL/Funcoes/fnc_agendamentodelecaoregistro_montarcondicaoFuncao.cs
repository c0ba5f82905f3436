using System.Data.Entity;
using Repositorio.Entidades.Funcoes;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Monta a condição adicional de um agendamento de exclusão (chamada por ExecuteProc).
    /// </summary>
    public class fnc_agendamentodelecaoregistro_montarcondicaoFuncao : FuncaoBase<fnc_agendamentodelecaoregistro_montarcondicao>
    {
        public fnc_agendamentodelecaoregistro_montarcondicaoFuncao(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
