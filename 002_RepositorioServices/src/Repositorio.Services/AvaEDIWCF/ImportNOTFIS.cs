/*
 * Imports one EDI file per call and records the outcome as a single EdiProgramacao_Log entry.
 * executeImport looks up the importacaoedi configured on the schedule, loads the file with
 * CarregaDadosGenerica, then writes it through ImportacaoEdi.importa, all inside one Transacao;
 * executeProcessing separately runs the EDI type's import function for that configuration and logs
 * its result. Both rely on the LogIncluir given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Helpers.Enums.EdiImportacao;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.AvaImportacao;
using Repositorio.Services.AvaImportEdi;
using Repositorio.Services.Helpers.ImportacaoEdi;
using Repositorio.Services.Maintenance;
using Repositorio.Util.Excecao;

namespace Repositorio.Services.AvaEDIWCF
{
    /// <summary>
    /// Importação dos arquivos de uma programação de EDI pelo leiaute da sua importação EDI (importacaoedi): cada arquivo é
    /// carregado (CarregaDadosGenerica) e gravado nas tabelas do leiaute (ImportacaoEdi); o processamento chama a função do
    /// tipo do EDI para os arquivos gravados.
    /// </summary>
    public class ImportNOTFIS : IImport
    {
        /// <summary>
        /// Event log and source names passed to both the loader and the importer, so their events
        /// are written under the same source.
        /// </summary>
        private const string EventoWindowsLog = "AvaImportEdi";
        private const string EventoWindowsFonte = "ImportacaoNOTFIS";
        private readonly LogIncluir log;

        public ImportNOTFIS(LogIncluir pLog)
        {
            log = pLog;
        }

        public override IList<EdiProgramacao_Log> executeImport(FileInfo file, ediprogramacao agenda)
        {
            // The log entry is built before the transaction so it exists even when loading fails;
            // file name and schedule sequence identify it.
            var registro = new EdiProgramacao_Log { sequenciaediprogramacao = agenda.sequencia, nomearquivo = file.Name, dtinc = DateTime.Now };
            using (var transacao = new Transacao())
            {
                // First throws if the schedule's idimportacaoedi has no matching row, and that
                // exception is not caught below.
                var importacaoEdi = new importacaoediRepositorio(transacao.getContext()).Get(x => x.id == agenda.idimportacaoedi).First();
                try
                {
                    var arquivoEdi = new CarregaDadosGenerica(log, EventoWindowsLog, EventoWindowsFonte, file.FullName)
                        .CarregaDados(transacao, importacaoEdi.grupo, importacaoEdi.empresa, null, null, importacaoEdi.codigoeditipo, importacaoEdi.id);
                    var retorno = new ImportacaoEdi(log, EventoWindowsLog, EventoWindowsFonte)
                        .importa(transacao, importacaoEdi.grupo, importacaoEdi.empresa, null, null, agenda.cnpjcpfcodigo, importacaoEdi.id, importacaoEdi.usuarioinclusao, TipoImportacao.integracao, file, arquivoEdi);
                    registro.situacao = (int)retorno.situacaoArquivo;
                    registro.mensagem = retorno.erroImportacao;
                }
                catch (CarregaDadosException ex)
                {
                    registro.situacao = (int)SituacaoArquivo.ComErros;
                    // Prefers the inner exception's message, which carries the underlying cause
                    // when the loader wraps one.
                    registro.mensagem = ex.InnerException?.Message ?? ex.Message;
                }
            }
            var retornoLog = new List<EdiProgramacao_Log> { registro };
            // OnComplete receives the same one-entry list that is returned.
            OnComplete(file, agenda, retornoLog);
            return retornoLog;
        }

        public override void executeProcessing(ediprogramacao ediProgramacao)
        {
            using (var transacao = new Transacao())
            {
                var importacaoEdi = new importacaoediRepositorio(transacao.getContext()).Get(x => x.id == ediProgramacao.idimportacaoedi).First();
                var retorno = new ImportacaoEdi(log, EventoWindowsLog, EventoWindowsFonte).chamaFuncaoImportacao(transacao, importacaoEdi, importacaoEdi.usuarioinclusao, null, null);
                // ComErros is logged as Error; every other situation goes to Debug, with the
                // importer's message as text.
                log.GravarLog(retorno.situacaoArquivo == SituacaoArquivo.ComErros ? Enums.enuTipoLog.Error : Enums.enuTipoLog.Debug, ToString() + ".executeProcessing", retorno.erroImportacao);
            }
        }
    }
}
