using System;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using Repositorio.Services.ProcessamentoDocumentoEletronico;

namespace Tests
{
    /// <summary>
    /// O ZaldeTor (ProcessamentoDocumentoEletronico) dos testes do serviço e das suas threads de integração.
    /// </summary>
    internal static class ServicoZaldeTor
    {
        /// <summary>
        /// O processamento com os parâmetros do serviço 14 carregados do banco.
        /// </summary>
        internal static ProcessamentoDocumentoEletronico Processamento()
        {
            var processamento = new ProcessamentoDocumentoEletronico();
            // The parameters load in their own transaction, and that transaction is disposed
            // before the routine runs.
            using (var tr = new Transacao())
            {
                processamento.CarregaParametros(tr);
            }
            return processamento;
        }

        internal static void Executar(Action<ProcessamentoDocumentoEletronico, Transacao, LogIncluir> pRotina)
        {
            var processamento = Processamento();
            using (var tr = new Transacao())
            {
                // The log writes through the same context as the routine, so both use the
                // transaction opened here.
                pRotina(processamento, tr, new LogIncluir(Enums.enuCodigoServico.ZaldeTor, "ZaldeTor", "ServicoProcessarDocumentoEletronico", tr.getContext()));
            }
        }
    }
}
