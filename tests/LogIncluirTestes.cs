/*
 * Checks that a log call with named arguments fills the matching columns of manutencao.logservico
 * and appends the rest to the message text.
 */
using System;
using System.Linq;
using Repositorio.Services.Maintenance;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LogIncluir: as formas de chamada das rotinas gravam os campos do log de serviço.
    /// </summary>
    public class LogIncluirTestes
    {
        [Fact]
        public void InformacoesNomeadasVaoParaOsCamposDoLogOuParaAMensagem()
        {
            // Removes earlier rows for this routine so Single() below finds exactly one.
            Banco.Executar("DELETE FROM manutencao.logservico WHERE rotina = 'LogIncluirTestes'");
            var log = new LogIncluir(Enums.enuCodigoServico.CleanService, "CleanService", "ServicoLimpeza", null, true, true, true, true, false);

            log.GravarLog(Enums.enuTipoLog.ERRO, "LogIncluirTestes", "Falha no lote", grupo: 7, empresa: 3L, chaveacesso: "3526",
                pException: new InvalidOperationException("sem conexão"), processo: "CLEAN");

            var linha = Banco.Coluna("SELECT concat_ws('|', tipolog, grupo, empresa, chaveacesso, mensagem) FROM manutencao.logservico WHERE rotina = 'LogIncluirTestes'").Single().ToString();
            // concat_ws joins the columns with '|'. ERRO is stored as 2, and the named processo is
            // appended to the message after " | ".
            Assert.StartsWith("2|7|3|3526|Falha no lote | processo: CLEAN", linha);
            // The exception's message is written into the same mensagem column.
            Assert.Contains("Message: sem conexão", linha);
        }
    }
}
