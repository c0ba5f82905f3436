using System;
using System.Data.Entity;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Grava a data e hora da última execução de um serviço (agora, quando não informada).
    /// </summary>
    public class fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao : FuncaoBase<object>
    {
        public fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao()
        {
        }

        public fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Executar(int pCodigoServico, DateTime? pDataUltimaExecucao = null)
        {
            ExecutarFuncao("fnc_gerenciamentoservico_atualizarultimaexecucao", pCodigoServico, pDataUltimaExecucao ?? DateTime.Now);
        }
    }
}
