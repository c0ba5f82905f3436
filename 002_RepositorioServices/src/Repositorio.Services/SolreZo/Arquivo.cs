/*
 * Stores, moves, deletes and exports file content kept under storage configurations of type 1
 * (database column), 2 (Google Drive) or 3 (server disk), and also builds thumbnails and ZIP
 * downloads. GetArquivoBinario resolves a record's configuration and fills its content from Drive
 * or disk. SincronizarArmazenamento builds on it, writes the new copy through GravarArquivoDestino
 * and removes the old one through ExcluirArquivoOrigem. The public entry points other than
 * GetArquivoBinario each open their own Transacao. All methods share the log field and the two
 * event-log strings set by the constructor; several report failures as erro/mensagem responses,
 * while others return null or throw.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.Arquivo;
using Repositorio.Entidades.SolreZo.Arquivo.Armazenamento;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
	/// Classe de Arquivo.
	/// </summary>
	public class Arquivo
    {
        /// <summary>
        /// Event log name passed, together with EventoWindowsFonte, to every error written through
        /// log.GravarLog; both strings are set once in the constructor and never change afterwards.
        /// </summary>
        private string EventoWindowsLog { get; set; }
        private string EventoWindowsFonte { get; set; }
        /// <summary>
        /// System parameters; only its logDebug, logError, logWarning and logSQL values are read,
        /// when the constructor builds log.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema { get; set; }
        /// <summary>
        /// Logger shared by every method and handed to each Transacao through SetProcedureLog.
        /// GetArquivoBinarioImagemMiniatura replaces it with a new instance, so calls made
        /// afterwards on the same object log through that replacement.
        /// </summary>
        private LogIncluir log { get; set; }
        /// <summary>
        /// Loads the arquivobinario row with the given id and fills conteudoarquivo from wherever
        /// its configuration stores it. Returns null when no row exists. Throws when the
        /// configuration is missing, the disk file is absent, or the Drive or disk read fails. For
        /// type 1, and any type other than 2 or 3, the row is returned exactly as read, so the
        /// content is whatever the database column holds. Callers that need a response object
        /// instead, such as SincronizarArmazenamento and GetArquivoBinarioHeaderInfo, wrap the call
        /// in try/catch.
        /// </summary>
        public arquivobinario GetArquivoBinario(Transacao pTransacao, long pId)
        {
            // Obtem o registo de do banco de dados
            arquivobinario arquivoBinario = null;
            // The repository is built on the caller's transaction context and disposed right after
            // the single lookup; the found entity stays in arquivoBinario.
            using (arquivobinarioRepositorio arquivobinarioRepositorio = new arquivobinarioRepositorio(pTransacao.getContext()))
            {
                arquivoBinario = arquivobinarioRepositorio.Get(x => x.id == pId).FirstOrDefault();
            }

            // A missing id yields null rather than an exception; SincronizarArmazenamento turns
            // that null into its own not-found message.
            if (arquivoBinario == null)
            {
                return null;
            }

            // Obtem a configuração de armazenamento
            configuracaoarmazenamento configuracaoArmazenamento = null;
            // The configuration referenced by the row decides where the bytes live; without it the
            // content cannot be located, hence the exception below instead of a null result.
            using (configuracaoarmazenamentoRepositorio configuracaoarmazenamentoRepositorio = new configuracaoarmazenamentoRepositorio(pTransacao.getContext()))
            {
                configuracaoArmazenamento = configuracaoarmazenamentoRepositorio.Get(x => x.id == arquivoBinario.idconfiguracaoarmazenamento).FirstOrDefault();
            }

            if (configuracaoArmazenamento == null)
            {
                throw new Exception($"Processo Abortado! Configuração de armazenamento de ID {arquivoBinario.idconfiguracaoarmazenamento.ToString()} não encontrado.");
            }

            //  -- Tipo de armazenamento = 2 - Google Drive
            if (configuracaoArmazenamento.tipoarmazenamento == 2)
            {
                // Drive credentials come from the configuration row: service account email, main
                // account email, workspace account, certificate password and certificate. The
                // GoogleDrive instance is disposed after the single download. caminhoarmazenamento
                // holds whatever GravarArquivoDestino stored from UpLoad and is passed back to
                // Download unchanged.
                try
                {                    
                    using (GoogleDrive googleDrive = new GoogleDrive(configuracaoArmazenamento.emailcontaservico, configuracaoArmazenamento.emailcontaprincipal, configuracaoArmazenamento.contagoogleworkspace, configuracaoArmazenamento.senhacertificadodigital, configuracaoArmazenamento.certificadodigital))
                    {
                        arquivoBinario.conteudoarquivo = googleDrive.Download(arquivoBinario.caminhoarmazenamento);
                    }
                }
                catch (Exception ex)
                {
                    // The original exception goes to the log with its details; the rethrown one
                    // carries only ex.Message, and SincronizarArmazenamento's catch copies that
                    // text into mensagemretorno.
                    log.GravarLog(enuTipoLog.Error, ToString() + ".GetArquivoBinario", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    var message = ex.Message == null ? "" : ex.Message.ToString();
                    var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    throw new Exception($"Processo Abortado! Ocorreu um erro ao obter o conteúdo do arquivo: {message}");
                }
            }

            //  -- Tipo de armazenamento = 3 - Armazenamento em disco
            else if (configuracaoArmazenamento.tipoarmazenamento == 3)
            {
                // Verifica se o arquivo existe no caminho informado
                if (string.IsNullOrEmpty(arquivoBinario.caminhoarmazenamento) || !System.IO.File.Exists(arquivoBinario.caminhoarmazenamento))
                {
                    // A null or empty path fails before File.Exists is reached, so both cases
                    // throw the same not-found exception.
                    throw new Exception($"Processo Abortado! Arquivo não encontrado no caminho informado.");
                }

                // Carrega o conteúdo real do arquivo
                try
                {
                    // ReadAllBytes loads the whole file into memory; errors such as missing
                    // permission, or the file disappearing after the Exists check, surface here
                    // and are rethrown with the path in the message.
                    arquivoBinario.conteudoarquivo = System.IO.File.ReadAllBytes(arquivoBinario.caminhoarmazenamento);
                }
                catch (Exception ex)
                {
                    log.GravarLog(enuTipoLog.Error, ToString() + ".GetArquivoBinario", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    var message = ex.Message == null ? "" : ex.Message.ToString();
                    var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    throw new Exception($"Processo Abortado! Ocorreu um erro ao obter o conteúdo do arquivo, caminho armazenamento {arquivoBinario.caminhoarmazenamento}, erro: {message}.");
                }
            }

            // For types 2 and 3 the returned entity now carries the downloaded bytes in
            // conteudoarquivo; no SaveAll happens in this method.
            return arquivoBinario;
        }

        /// <summary>
        /// Checks that a storage configuration can be used, without moving any file. Type 1 passes
        /// without checks. Type 2 needs an existing configuration whose diretorioprincipal names a
        /// folder found in Drive; on success that folder's id is recorded and the configuration is
        /// marked validated. Type 3 only checks that the request's caminhoarmazenamento exists as a
        /// directory on this server. Every outcome is returned through erro and mensagem;
        /// exceptions are caught by the outer catch.
        /// </summary>
        public ValidarConfiguracaoArmazenamentoResponse ValidarConfiguracaoArmazenamento(ValidarConfiguracaoArmazenamentoRequest pValidarConfiguracaoArmazenamentoRequest)
        {
            ValidarConfiguracaoArmazenamentoResponse response = new ValidarConfiguracaoArmazenamentoResponse();

            // A null request returns before any Transacao is opened.
            if (pValidarConfiguracaoArmazenamentoRequest == null)
            {
                response.erro = true;
                response.mensagem = $"Processo Abortado! Request está nulo.";

                return response;
            }

            try
            {
                using (Repositorio.DAL.Contexto.Transacao transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    // Routes the transaction's procedure logging into the shared logger; the same
                    // call follows every Transacao this class opens.
                    transacao.SetProcedureLog(log.GravaLog);

                    switch (pValidarConfiguracaoArmazenamentoRequest.tipoarmazenamento)
                    {
                        case 1: // -- Tipo de armazenamento = 1 - Banco de dados.
                            response.erro = false;
                            response.mensagem = $"Armazenamento em bando de dados não requer validação.";
                            break;
                        case 2: // -- Tipo de armazenamento = 2 - Google Drive

                            // idconfiguracaoarmazenamento is nullable; for Drive it is required
                            // because the credentials and the folder name are read from the stored
                            // configuration, not from the request.
                            if (pValidarConfiguracaoArmazenamentoRequest.idconfiguracaoarmazenamento == null)
                            {
                                response.erro = true;
                                response.mensagem = $"Processo Abortado! Configuração de armazenamento não informado.";
                                break;
                            }

                            using (configuracaoarmazenamentoRepositorio configuracaoarmazenamentoRepositorio = new configuracaoarmazenamentoRepositorio(transacao.getContext()))
                            {
                                var configuracaoArmazenamento = configuracaoarmazenamentoRepositorio.Get(x => x.id == pValidarConfiguracaoArmazenamentoRequest.idconfiguracaoarmazenamento).FirstOrDefault();
                                if (configuracaoArmazenamento == null)
                                {
                                    response.erro = true;
                                    response.mensagem = $"Processo Abortado! Configuração de armazenamento de ID {pValidarConfiguracaoArmazenamentoRequest.idconfiguracaoarmazenamento.ToString()} não encontrado.";
                                }
                                else
                                {
                                    // Returning from inside the using blocks still disposes the
                                    // repository and the Transacao, as with every early return
                                    // below.
                                    if (string.IsNullOrEmpty(configuracaoArmazenamento.diretorioprincipal))
                                    {
                                        response.erro = true;
                                        response.mensagem = $"Processo Abortado! Diretório principal não informado.";
                                        return response;
                                    }

                                    try
                                    {
                                        string idDiretorioPrincipal = null;
                                        using (GoogleDrive googleDrive = new GoogleDrive(configuracaoArmazenamento.emailcontaservico, configuracaoArmazenamento.emailcontaprincipal, configuracaoArmazenamento.contagoogleworkspace, configuracaoArmazenamento.senhacertificadodigital, configuracaoArmazenamento.certificadodigital))
                                        {
                                            // ProcurarArquivoId is called with no parent id and
                                            // false; the first id of the returned collection is
                                            // taken, so when several items share the name, the
                                            // collection's order decides which one is recorded.
                                            var arrayIdDiretorioPrincipal = googleDrive.ProcurarArquivoId(configuracaoArmazenamento.diretorioprincipal, null, false);
                                            if (arrayIdDiretorioPrincipal == null || !arrayIdDiretorioPrincipal.Any())
                                            {
                                                response.erro = true;
                                                response.mensagem = $"Processo Abortado! Diretório principal não localizado no google drive.";
                                                return response;
                                            }
                                            idDiretorioPrincipal = arrayIdDiretorioPrincipal.First();
                                        }

                                        if (string.IsNullOrEmpty(idDiretorioPrincipal))
                                        {
                                            response.erro = true;
                                            response.mensagem = $"Processo Abortado! Ocorreu um erro ao criar o diretório principal no google drive.";
                                            return response;
                                        }

                                        // Only configuracaovalidada and iddiretorioprincipal are
                                        // written, through the property list passed to Atualizar.
                                        // GravarArquivoDestino later reuses iddiretorioprincipal
                                        // when ArquivoExiste confirms it, skipping the search by
                                        // name.
                                        configuracaoArmazenamento.configuracaovalidada = 1;
                                        configuracaoArmazenamento.iddiretorioprincipal = idDiretorioPrincipal;
                                        configuracaoarmazenamentoRepositorio.Atualizar(configuracaoArmazenamento, new string[] { "configuracaovalidada", "iddiretorioprincipal" });
                                        configuracaoarmazenamentoRepositorio.SaveAll();
                                        response.erro = false;
                                        response.mensagem = "Sucesso!";
                                    }
                                    catch (Exception ex)
                                    {
                                        // Drive errors inside this branch become a short message
                                        // with ex.Message only, while errors outside it reach the
                                        // outer catch, which returns message, inner exception and
                                        // stack trace.
                                        log.GravarLog(enuTipoLog.Error, ToString() + ".ValidarConfiguracaoArmazenamento", ex, true, EventoWindowsLog, EventoWindowsFonte);
                                        var message = ex.Message == null ? "" : ex.Message.ToString();
                                        var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                        var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                                        response.erro = true;
                                        response.mensagem = $"Processo Abortado! Ocorreu erro ao tentar acessar o google driver: {message}.";                                        
                                    }
                                }
                            }

                            break;
                        case 3: // -- Tipo de armazenamento = 3 - Armazenamento em disco

                            // Type 3 validates the path supplied in the request, not a stored
                            // configuration; no database row is read or changed in this case.
                            if (string.IsNullOrEmpty(pValidarConfiguracaoArmazenamentoRequest.caminhoarmazenamento))
                            {
                                response.erro = true;
                                response.mensagem = $"Processo Abortado! Caminho não informado.";
                                break;
                            }

                            // Verifica se o caminho é valido no servidor que o serviço SolreZo está hospedado
                            if (!Repositorio.Util.Arquivo.ExisteDiretorio(pValidarConfiguracaoArmazenamentoRequest.caminhoarmazenamento))
                            {
                                response.erro = true;
                                response.mensagem = $"Processo Abortado! Caminho não localizado, este deve estar acessível pelo serviço SolreZo.";                                
                            }
                            else
                            {
                                response.erro = false;
                                response.mensagem = "Sucesso!";
                            }                            

                            break;
                        // Any type other than 1, 2 or 3 is rejected; the same three values are the
                        // only ones SincronizarArmazenamento accepts.
                        default:
                            response.erro = true;
                            response.mensagem = $"Processo Abortado! Tipo de armazenamento não homologado.";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is placed in mensagem; the
                // other outer catches in the class repeat this format.
                log.GravarLog(enuTipoLog.Error, ToString() + ".ValidarConfiguracaoArmazenamento", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                response.erro = true;
                response.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                return response;
            }

            return response;
        }

        private void TesteWS()
        {
        }

        /// <summary>
        /// Processes one armazenamentosincronizacao row. It either deletes an arquivobinario or
        /// copies a file (an existing arquivobinario, or the content of an arquivodigital) from the
        /// origin configuration to the destination configuration. Each checked failure stores
        /// situacao 3, mensagemretorno and dtprocessamento on the row and returns erro true,
        /// leaving the row in place. A completed copy deletes the row. All steps share one
        /// Transacao and the single synchronization repository opened below.
        /// </summary>
        public SincronizarArmazenamentoResponse SincronizarArmazenamento(long pId)
        {
            SincronizarArmazenamentoResponse response = new SincronizarArmazenamentoResponse();

            try
            {
                using (Repositorio.DAL.Contexto.Transacao transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    string mensagem = $"SincronizarArmazenamento, Id: {pId.ToString()}";
                    // The id is logged at debug level before any lookup, so a run that fails early
                    // still records which row was requested.
                    log.GravarLog(enuTipoLog.Debug, ToString() + ".SincronizarArmazenamento", mensagem);

                    armazenamentosincronizacao armazenamentoSincronizacao = null;
                    using (armazenamentosincronizacaoRepositorio armazenamentosincronizacaoRepositorio = new armazenamentosincronizacaoRepositorio(transacao.getContext()))
                    {
                        armazenamentoSincronizacao = armazenamentosincronizacaoRepositorio.Get(x => x.id == pId).FirstOrDefault();

                        // Unlike the checks that follow, this failure returns without updating
                        // anything, because there is no row to mark.
                        if (armazenamentoSincronizacao == null)
                        {
                            response.erro = true;
                            response.mensagem = $"Processo Abortado! Armazenamento sicronização de id {pId} não encontrado.";
                            return response;
                        }


                        // Setting both ids is rejected first; the branches below take the digital
                        // path whenever idarquivodigital is set, so a row with both ids would
                        // otherwise silently go down the digital path.
                        if (armazenamentoSincronizacao.idarquivobinario != null && armazenamentoSincronizacao.idarquivodigital != null)
                        {
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Não deve ser informado o idarquivodigital e idarquivobinario simultaneamente.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;

                        }

                        // Processo para excluir o arquivo
                        if (armazenamentoSincronizacao.excluirarquivo == 1)
                        {
                            // Delete mode: ExcluirArquivoBinario runs in its own new Transacao,
                            // not in this one. A null idarquivobinario makes the cast throw
                            // InvalidOperationException, which the outer catch handles. Success
                            // returns here without deleting the synchronization row, unlike the
                            // copy path. ExcluirArquivoBinario reports a missing binary record as
                            // erro false, so that case also counts as success.
                            var ordemExcluir = ExcluirArquivoBinario((long)armazenamentoSincronizacao.idarquivobinario);
                            if (ordemExcluir.erro)
                            {
                                armazenamentoSincronizacao.situacao = 3;
                                armazenamentoSincronizacao.mensagemretorno = ordemExcluir.mensagem;
                                armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                armazenamentosincronizacaoRepositorio.SaveAll();
                                response.erro = true;
                                response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            }
                            else
                            {
                                response.erro = false;
                                response.mensagem = "Sucesso!";
                            }
                            return response;
                        }

                        // Obtem o registro de arquivo binario origem
                        arquivobinario arquivoBinaryOrigem = null;
                        arquivodigital arquivoDigitalOrigem = null;
                        // Origin lookup: a digital file is found by its sequencia column, and a
                        // binary file goes through GetArquivoBinario, which also downloads its
                        // bytes. If neither id is set, the final else marks the row.
                        if (armazenamentoSincronizacao.idarquivodigital != null)
                        {
                            using (arquivodigitalRepositorio arquivodigitalRepositorio = new arquivodigitalRepositorio(transacao.getContext()))
                            {
                                // arquivodigital is matched on sequencia, not id; the same lookup
                                // is repeated at the end, before the record is updated.
                                arquivoDigitalOrigem = arquivodigitalRepositorio.Get(x => x.sequencia == armazenamentoSincronizacao.idarquivodigital).FirstOrDefault();
                            }

                            if (arquivoDigitalOrigem == null)
                            {
                                armazenamentoSincronizacao.situacao = 3;
                                armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Arquivo digital de id {armazenamentoSincronizacao.idarquivodigital.ToString()} não encontrado.";
                                armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                armazenamentosincronizacaoRepositorio.SaveAll();
                                response.erro = true;
                                response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                                return response;
                            }
                        }
                        else if (armazenamentoSincronizacao.idarquivobinario != null)
                        {
                            try
                            {
                                // GetArquivoBinario runs inside this transaction and throws for a
                                // missing configuration, a missing disk file or a failed download;
                                // each becomes a marked failure carrying the thrown message. A
                                // missing record comes back as null and is handled after the
                                // catch.
                                arquivoBinaryOrigem = GetArquivoBinario(transacao, (long)armazenamentoSincronizacao.idarquivobinario);
                            }
                            catch (Exception ex)
                            {
                                log.GravarLog(enuTipoLog.Error, ToString() + ".SincronizarArmazenamento", ex, true, EventoWindowsLog, EventoWindowsFonte);
                                var message = ex.Message == null ? "" : ex.Message.ToString();
                                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                                armazenamentoSincronizacao.situacao = 3;
                                armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Ocorreu um erro ao obter os dados do arquivo: {message}";
                                armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                armazenamentosincronizacaoRepositorio.SaveAll();
                                response.erro = true;
                                response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                                return response;
                            }

                            if (arquivoBinaryOrigem == null)
                            {
                                armazenamentoSincronizacao.situacao = 3;
                                armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Arquivo binário de id {armazenamentoSincronizacao.idarquivobinario.ToString()} não encontrado.";
                                armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                armazenamentosincronizacaoRepositorio.SaveAll();
                                response.erro = true;
                                response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                                return response;
                            }
                        }
                        else
                        {
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Deve ser informado o idarquivodigital ou idarquivobinario.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        // Only binary origins get this check, so a digital origin may use equal
                        // origin and destination ids. For a type 3 file whose path was built by
                        // GravarArquivoDestino, writing to the same configuration would compute
                        // the origin's own path, which ExcluirArquivoOrigem deletes after the
                        // update.
                        if (armazenamentoSincronizacao.idarquivobinario != null)
                        {
                            if (armazenamentoSincronizacao.idconfiguracaoarmazenamentoorigem == armazenamentoSincronizacao.idconfiguracaoarmazenamentodestino)
                            {
                                armazenamentoSincronizacao.situacao = 3;
                                armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Configuração de origem e destino devem ser diferentes.";
                                armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                armazenamentosincronizacaoRepositorio.SaveAll();
                                response.erro = true;
                                response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                                return response;
                            }
                        }

                        // Procura os dados de armazenamento de origem
                        configuracaoarmazenamento configuracaoArmazenamentoOrigem = null;
                        // Origin and destination configurations are each read through a
                        // short-lived repository on the same context.
                        using (configuracaoarmazenamentoRepositorio configuracaoarmazenamentoRepositorio = new configuracaoarmazenamentoRepositorio(transacao.getContext()))
                        {
                            configuracaoArmazenamentoOrigem = configuracaoarmazenamentoRepositorio.Get(x => x.id == armazenamentoSincronizacao.idconfiguracaoarmazenamentoorigem).FirstOrDefault();
                        }
                        if (configuracaoArmazenamentoOrigem == null)
                        {
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Configuração de armazenamento origem de id {armazenamentoSincronizacao.idconfiguracaoarmazenamentoorigem.ToString()} não encontrado.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        // A binary record must already live in the origin configuration named by
                        // the row; otherwise ExcluirArquivoOrigem would receive a path from one
                        // configuration and credentials from another.
                        if (arquivoBinaryOrigem != null)
                        {
                            if (arquivoBinaryOrigem.idconfiguracaoarmazenamento != configuracaoArmazenamentoOrigem.id)
                            {
                                armazenamentoSincronizacao.situacao = 3;
                                armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Configuração de armazenamento do arquivo binário diverge da configuração origem de sincronização.";
                                armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                armazenamentosincronizacaoRepositorio.SaveAll();
                                response.erro = true;
                                response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                                return response;
                            }
                        }

                        // Procura os dados de armazenamento de destino
                        configuracaoarmazenamento configuracaoArmazenamentoDestino = null;
                        using (configuracaoarmazenamentoRepositorio configuracaoarmazenamentoRepositorio = new configuracaoarmazenamentoRepositorio(transacao.getContext()))
                        {
                            configuracaoArmazenamentoDestino = configuracaoarmazenamentoRepositorio.Get(x => x.id == armazenamentoSincronizacao.idconfiguracaoarmazenamentodestino).FirstOrDefault();
                        }
                        if (configuracaoArmazenamentoDestino == null)
                        {
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Configuração de armazenamento destino de id {armazenamentoSincronizacao.idconfiguracaoarmazenamentodestino.ToString()} não encontrado.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        // Valida os tipos de armazenamento homologados
                        if (!((new List<int>() { 1, 2, 3 }).Contains(configuracaoArmazenamentoOrigem.tipoarmazenamento)))
                        {
                            // GravarArquivoDestino and ExcluirArquivoOrigem handle only types 1, 2
                            // and 3; checking both ends here stops the copy before any file is
                            // written.
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Tipo de armazenamento origem não homologado.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        if (!((new List<int>() { 1, 2, 3 }).Contains(configuracaoArmazenamentoDestino.tipoarmazenamento)))
                        {
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Tipo de armazenamento destino não homologado.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        // dadosSincronizar starts empty but is always replaced by one of the two
                        // branches, because one origin was found above before execution reaches
                        // here.
                        arquivobinario dadosSincronizar = new arquivobinario();

                        // Caso o arquivo seja binario.
                        string caminhoAramazenamentoArquivoOrigem = null;
                        if (arquivoBinaryOrigem != null)
                        {
                            // For a binary origin the loaded entity itself is modified and later
                            // written; its old caminhoarmazenamento is kept aside because it is
                            // overwritten with the destination path before ExcluirArquivoOrigem
                            // needs it.
                            dadosSincronizar = arquivoBinaryOrigem;
                            caminhoAramazenamentoArquivoOrigem = arquivoBinaryOrigem.caminhoarmazenamento;
                        }

                        // Caso o arquivo seja digital.
                        else if (arquivoDigitalOrigem != null)
                        {
                            // PreencherDadosArquivoDigital signals failure by leaving processo and
                            // tipodocumento null; a zero or null tipodocumento combined with an
                            // empty processo is treated as that failure, while tipodocumento 0
                            // with a filled processo passes.
                            dadosSincronizar = PreencherDadosArquivoDigital(transacao, arquivoDigitalOrigem);
                            if (dadosSincronizar.tipodocumento == 0 || dadosSincronizar.tipodocumento == null)
                            {
                                if (string.IsNullOrEmpty(dadosSincronizar.processo))
                                {
                                    armazenamentoSincronizacao.situacao = 3;
                                    armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Não foi possível obter os dados do arquivo digital.";
                                    armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                                    armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                                    armazenamentosincronizacaoRepositorio.SaveAll();
                                    response.erro = true;
                                    response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                                    return response;
                                }
                            }
                        }

                        // idtipoarquivobinario from the row becomes tipoarquivo, and the
                        // destination's type and id are set before writing; GravarArquivoDestino
                        // returns the same two values, which are copied again below.
                        dadosSincronizar.tipoarquivo = armazenamentoSincronizacao.idtipoarquivobinario;
                        dadosSincronizar.tipoarmazenamento = configuracaoArmazenamentoDestino.tipoarmazenamento;
                        dadosSincronizar.idconfiguracaoarmazenamento = armazenamentoSincronizacao.idconfiguracaoarmazenamentodestino;

                        // Verifica se foi possivel obter o conteudo do arquivo de origem
                        if (dadosSincronizar.conteudoarquivo == null)
                        {
                            // Null content arises, for example, when a database-stored binary has
                            // no bytes in its column or an arquivodigital has no arquivo.
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = $"Processo Abortado! Não foi possível obter o conteúdo do arquivo de origem.";
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        // O arquivo digital ganha o id do novo arquivo binário antes de gravar, pois o arquivo no destino leva o id no nome
                        if (armazenamentoSincronizacao.idarquivobinario == null)
                        {
                            // With a reserved id of 1520 and extension pdf, GravarArquivoDestino
                            // names the destination file 1520.pdf; without this step the digital
                            // path would build the name from an unset id.
                            using (arquivobinarioRepositorio arquivobinarioRepositorio = new arquivobinarioRepositorio(transacao.getContext()))
                            {
                                dadosSincronizar.id = arquivobinarioRepositorio.Sequence("arquivobinario", "arquivo");
                            }
                        }
                        
                        // The file is written before any database change, so a failed write leaves
                        // the records untouched apart from the sequence value already taken and
                        // the failure mark.
                        var respostaGravarArquivoDestino = GravarArquivoDestino(dadosSincronizar, configuracaoArmazenamentoDestino);
                        if (respostaGravarArquivoDestino.erro)
                        {
                            armazenamentoSincronizacao.situacao = 3;
                            armazenamentoSincronizacao.mensagemretorno = respostaGravarArquivoDestino.mensagem;
                            armazenamentoSincronizacao.dtprocessamento = DateTime.Now;
                            armazenamentosincronizacaoRepositorio.Atualizar(armazenamentoSincronizacao, new string[] { "situacao", "mensagemretorno", "dtprocessamento" });
                            armazenamentosincronizacaoRepositorio.SaveAll();
                            response.erro = true;
                            response.mensagem = armazenamentoSincronizacao.mensagemretorno;
                            return response;
                        }

                        // Grava o registro do banco de dados
                        dadosSincronizar.tipoarmazenamento = respostaGravarArquivoDestino.tipoarmazenamento;
                        dadosSincronizar.idconfiguracaoarmazenamento = respostaGravarArquivoDestino.idconfiguracaoarmazenamento;
                        dadosSincronizar.conteudoarquivo = respostaGravarArquivoDestino.conteudoArquivo;
                        dadosSincronizar.caminhoarmazenamento = respostaGravarArquivoDestino.caminhoarmazenamento;
                        using (arquivobinarioRepositorio arquivobinarioRepositorio = new arquivobinarioRepositorio(transacao.getContext()))
                        {
                            // Binary origin: the row is re-read by id through a new repository,
                            // and only the four storage columns are listed for Atualizar.
                            if (armazenamentoSincronizacao.idarquivobinario != null)
                            {
                                var registroAtualizar = arquivobinarioRepositorio.Get(x => x.id == dadosSincronizar.id).FirstOrDefault();
                                registroAtualizar.tipoarmazenamento = dadosSincronizar.tipoarmazenamento;
                                registroAtualizar.idconfiguracaoarmazenamento = dadosSincronizar.idconfiguracaoarmazenamento;
                                registroAtualizar.conteudoarquivo = dadosSincronizar.conteudoarquivo;
                                registroAtualizar.caminhoarmazenamento = dadosSincronizar.caminhoarmazenamento;

                                arquivobinarioRepositorio.Atualizar(registroAtualizar, new string[] { "tipoarmazenamento", "idconfiguracaoarmazenamento", "conteudoarquivo", "caminhoarmazenamento" });
                                arquivobinarioRepositorio.SaveAll();

                                // The old copy is removed only after the new location has been
                                // saved; a failed removal is logged inside ExcluirArquivoOrigem
                                // and otherwise ignored, leaving the old file where it was.
                                var respExcluirArquivoOrigem = ExcluirArquivoOrigem(caminhoAramazenamentoArquivoOrigem, configuracaoArmazenamentoOrigem);
                                if (respExcluirArquivoOrigem.erro)
                                {

                                    // Não faz nada, uma vez que não é fatal, segue o processo de sincronização.
                                }
                            }
                            else
                            {
                                // Digital origin: a new arquivobinario is added and saved, then
                                // the arquivodigital is re-read by sequencia, pointed at the new
                                // id, and its arquivo bytes are cleared, so its content is reached
                                // through the binary record instead.
                                arquivobinario retornoRegistroSalvo = arquivobinarioRepositorio.Adicionar(dadosSincronizar);
                                arquivobinarioRepositorio.SaveAll();

                                arquivoDigitalOrigem.idarquivobinario = retornoRegistroSalvo.id;
                                using (arquivodigitalRepositorio arquivodigitalRepositorio = new arquivodigitalRepositorio(transacao.getContext()))
                                {
                                    arquivoDigitalOrigem = arquivodigitalRepositorio.Get(x => x.sequencia == armazenamentoSincronizacao.idarquivodigital).FirstOrDefault();
                                    arquivoDigitalOrigem.idarquivobinario = retornoRegistroSalvo.id;
                                    arquivoDigitalOrigem.arquivo = null;

                                    arquivodigitalRepositorio.Atualizar(arquivoDigitalOrigem, new string[] { "idarquivobinario", "arquivo" });
                                    arquivodigitalRepositorio.SaveAll();
                                }

                            }
                        }

                        // Exclui os dados do registro
                        armazenamentosincronizacaoRepositorio.Excluir(armazenamentoSincronizacao);
                        // Deleting the row marks success: unlike failures, a completed copy leaves
                        // no armazenamentosincronizacao record behind.
                        armazenamentosincronizacaoRepositorio.SaveAll();
                    }

                    response.erro = false;
                    response.mensagem = "Sucesso!";
                }
            }
            catch (Exception ex)
            {
                // Unexpected exceptions, including the null cast in delete mode, end here; the row
                // is not marked on this path and keeps its previous situacao.
                log.GravarLog(enuTipoLog.Error, ToString() + ".SincronizarArmazenamento", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                response.erro = true;
                response.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                return response;
            }

            return response;
        }

        /// <summary>
        /// Writes pArquivoBinario.conteudoarquivo to the destination configuration and returns
        /// where it went, without touching the database. Type 1 returns the bytes for the database
        /// column; type 2 uploads into a month folder under the main Drive folder; type 3 writes
        /// into a month folder on disk. Exceptions are logged and returned as erro true with full
        /// details.
        /// </summary>
        private GravarArquivoResponse GravarArquivoDestino(arquivobinario pArquivoBinario, configuracaoarmazenamento pConfiguracaoArmazenamentoDestino)
        {
            GravarArquivoResponse response = new GravarArquivoResponse();

            try
            {
                // Mantem o tipo de armazenamento
                response.idconfiguracaoarmazenamento = pConfiguracaoArmazenamentoDestino.id;
                response.tipoarmazenamento = pConfiguracaoArmazenamentoDestino.tipoarmazenamento;

                // Obtem nome do arquivo
                string nomeArquivo = pArquivoBinario.id + "." + pArquivoBinario.extensao;

                // -- Tipo de armazenamento = 1 - Banco de dados.
                if (pConfiguracaoArmazenamentoDestino.tipoarmazenamento == 1)
                {
                    // Database storage keeps the bytes in the response and no path; the caller
                    // copies both onto the row.
                    response.conteudoArquivo = pArquivoBinario.conteudoarquivo;
                    response.caminhoarmazenamento = null;
                }

                // -- Tipo de armazenamento = 2 - Google Drive
                else if (pConfiguracaoArmazenamentoDestino.tipoarmazenamento == 2)
                {
                    using (GoogleDrive googleDrive = new GoogleDrive(pConfiguracaoArmazenamentoDestino.emailcontaservico, pConfiguracaoArmazenamentoDestino.emailcontaprincipal, pConfiguracaoArmazenamentoDestino.contagoogleworkspace, pConfiguracaoArmazenamentoDestino.senhacertificadodigital, pConfiguracaoArmazenamentoDestino.certificadodigital))
                    {
                        // The folder id stored by ValidarConfiguracaoArmazenamento is used while
                        // ArquivoExiste still finds it; otherwise the folder is searched by its
                        // diretorioprincipal name, and a folder that cannot be found aborts
                        // instead of being created.
                        string idPastaPrincipal = null;

                        // Verifica se o id do diretorio principal está armazenado e é valido
                        if (!string.IsNullOrEmpty(pConfiguracaoArmazenamentoDestino.iddiretorioprincipal) && googleDrive.ArquivoExiste(pConfiguracaoArmazenamentoDestino.iddiretorioprincipal))
                        {
                            idPastaPrincipal = pConfiguracaoArmazenamentoDestino.iddiretorioprincipal;
                        }

                        // Procura no google drive pelo diretorio principal.
                        if (string.IsNullOrEmpty(idPastaPrincipal))
                        {
                            var arrayIdDiretorioPrincipal = googleDrive.ProcurarArquivoId(pConfiguracaoArmazenamentoDestino.diretorioprincipal, null, false);
                            if (arrayIdDiretorioPrincipal == null || !arrayIdDiretorioPrincipal.Any())
                            {
                                response.erro = true;
                                response.mensagem = $"Processo Abortado! Diretório principal não localizado no google drive.";
                                return response;
                            }
                            idPastaPrincipal = arrayIdDiretorioPrincipal.First();
                        }

                        if (string.IsNullOrEmpty(idPastaPrincipal))
                        {
                            response.erro = true;
                            response.mensagem = $"Processo Abortado! Ocorreu um erro ao criar o diretório principal no google drive.";
                            return response;
                        }

                        // Files are grouped by dtinc month: ToString("MMyyyy") gives a two-digit
                        // month followed by a four-digit year, so month 3 yields a name starting
                        // with 03. For a digital origin dtinc is the moment
                        // PreencherDadosArquivoDigital ran; for a binary origin it is the record's
                        // stored dtinc.
                        string nomePastaData = pArquivoBinario.dtinc.ToString("MMyyyy");
                        string idPastaData = null;

                        // The month folder is looked up under the main folder and created with
                        // CriarDiretorio on first use; an empty id from either path aborts.
                        var arrayIdDiretorioData = googleDrive.ProcurarArquivoId(nomePastaData, idPastaPrincipal, false);
                        if (arrayIdDiretorioData == null || !arrayIdDiretorioData.Any())
                        {
                            idPastaData = googleDrive.CriarDiretorio(nomePastaData, idPastaPrincipal);
                        }
                        else
                        {
                            idPastaData = arrayIdDiretorioData.First();
                        }

                        if (string.IsNullOrEmpty(idPastaData))
                        {
                            response.erro = true;
                            response.mensagem = $"Processo Abortado! Ocorreu um erro ao criar o diretório secundário no google drive.";
                            return response;
                        }

                        // Chama a função de Upload                        
                        response.caminhoarmazenamento = googleDrive.UpLoad(nomeArquivo, pArquivoBinario.extensao, pArquivoBinario.conteudoarquivo, idPastaData);
                        // Whatever UpLoad returns is stored as caminhoarmazenamento;
                        // GetArquivoBinario, ExcluirArquivoOrigem and AplicarPermissaoProprietario
                        // later pass it back to Drive. An empty value aborts.
                        if (string.IsNullOrEmpty(response.caminhoarmazenamento))
                        {
                            response.erro = true;
                            response.mensagem = $"Processo Abortado! Ocorreu um erro ao gravar o arquivo no google drive.";
                            return response;
                        }
                    }
                    // Drive and disk destinations return null content, so the database row stops
                    // carrying the bytes.
                    response.conteudoArquivo = null;
                }

                // -- Tipo de armazenamento = 3 - Armazenamento em disco
                else if (pConfiguracaoArmazenamentoDestino.tipoarmazenamento == 3)
                {
                    // Cria os diretorios
                    Repositorio.Util.Arquivo.CreateFolder(System.IO.Path.Combine(pConfiguracaoArmazenamentoDestino.caminhoarmazenamento, pConfiguracaoArmazenamentoDestino.diretorioprincipal));
                    // The main folder and then the month folder are created under the configured
                    // root. With root R, main folder P, a month-3 dtinc and file 1520.pdf, the
                    // full path becomes R\P\03yyyy\1520.pdf, where yyyy is the year.
                    Repositorio.Util.Arquivo.CreateFolder(System.IO.Path.Combine(pConfiguracaoArmazenamentoDestino.caminhoarmazenamento, pConfiguracaoArmazenamentoDestino.diretorioprincipal, pArquivoBinario.dtinc.ToString("MMyyyy")));

                    // Obtem o caminho completo do arquivo
                    response.caminhoarmazenamento = System.IO.Path.Combine(pConfiguracaoArmazenamentoDestino.caminhoarmazenamento, pConfiguracaoArmazenamentoDestino.diretorioprincipal, pArquivoBinario.dtinc.ToString("MMyyyy"), nomeArquivo);

                    // Excluí caso ja exista.
                    Repositorio.Util.Arquivo.excluirArquivo(response.caminhoarmazenamento);

                    // Grava o arquivo com o conteudo atualizado
                    if (!Repositorio.Util.Arquivo.gravarArquivo(response.caminhoarmazenamento, pArquivoBinario.conteudoarquivo))
                    {
                        // An existing file at the path is deleted before writing, so synchronizing
                        // the same id again overwrites it; a false result from gravarArquivo is
                        // reported as a plain abort message rather than through the catch.
                        response.erro = true;
                        response.mensagem = $"Processo Abortado! Ocorreu um erro ao gravar o arquivo em disco.";
                        return response;
                    }

                    response.conteudoArquivo = null;
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarArquivoDestino", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                response.erro = true;
                response.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                return response;
            }

            // A type outside 1 to 3 reaches these lines with no content and no path set;
            // SincronizarArmazenamento rejects such types before calling.
            response.erro = false;
            response.mensagem = "Sucesso!";
            return response;

        }

        /// <summary>
        /// Removes the stored file of a record. Type 2 deletes by the stored Drive value, type 3
        /// deletes the disk file, and type 1 needs no action because the bytes are in the row.
        /// Failures are logged and returned as erro true; SincronizarArmazenamento ignores them,
        /// while ExcluirArquivoBinario stops on them and keeps the row. Only erro and mensagem of
        /// the reused GravarArquivoResponse are set.
        /// </summary>
        private GravarArquivoResponse ExcluirArquivoOrigem(string pCaminhoArmazenagemArquivoOrigem, configuracaoarmazenamento pConfiguracaoArmazenamentoOrigem)
        {
            GravarArquivoResponse response = new GravarArquivoResponse();

            try
            {
                // -- Tipo de armazenamento = 2 - Google Drive
                if (pConfiguracaoArmazenamentoOrigem.tipoarmazenamento == 2)
                {
                    using (GoogleDrive googleDrive = new GoogleDrive(pConfiguracaoArmazenamentoOrigem.emailcontaservico, pConfiguracaoArmazenamentoOrigem.emailcontaprincipal, pConfiguracaoArmazenamentoOrigem.contagoogleworkspace, pConfiguracaoArmazenamentoOrigem.senhacertificadodigital, pConfiguracaoArmazenamentoOrigem.certificadodigital))
                    {
                        googleDrive.Deletar(pCaminhoArmazenagemArquivoOrigem);
                    }
                }

                // -- Tipo de armazenamento = 3 - Armazenamento em disco
                else if (pConfiguracaoArmazenamentoOrigem.tipoarmazenamento == 3)
                {
                    Repositorio.Util.Arquivo.excluirArquivo(pCaminhoArmazenagemArquivoOrigem);
                }

                response.erro = false;
                response.mensagem = "Sucesso!";
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ExcluirArquivoOrigem", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                response.erro = true;
                response.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
            }

            return response;
        }

        /// <summary>
        /// Builds an unsaved arquivobinario from an arquivodigital. Document identifiers come from
        /// the fnc_arquivodigital_retornar database function keyed by sequencia, while content,
        /// observation, name and extension come from the record itself. On any exception it logs
        /// and sets processo and tipodocumento to null, which SincronizarArmazenamento reads as
        /// failure; fields filled before the exception stay set.
        /// </summary>
        private arquivobinario PreencherDadosArquivoDigital(Transacao pTransacao, arquivodigital pArquivoDigital)
        {
            arquivobinario retorno = new arquivobinario();
            try
            {

                fnc_arquivodigital_retornar fnc_arquivodigital_retornar = null;
                using (fnc_arquivodigital_retornarFuncao fnc_arquivodigital_retornarFuncao = new fnc_arquivodigital_retornarFuncao(pTransacao.getContext()))
                {
                    fnc_arquivodigital_retornar = fnc_arquivodigital_retornarFuncao.Executar(pArquivoDigital.sequencia);
                }

                retorno.processo = fnc_arquivodigital_retornar.processo;
                retorno.tipodocumento = fnc_arquivodigital_retornar.tipodocumento;
                retorno.grupo = fnc_arquivodigital_retornar.grupo;
                retorno.empresa = fnc_arquivodigital_retornar.empresa;
                retorno.filial = fnc_arquivodigital_retornar.filial;
                retorno.unidade = fnc_arquivodigital_retornar.unidade;
                retorno.diferenciadornumero = fnc_arquivodigital_retornar.diferenciadornumero;
                retorno.serie = fnc_arquivodigital_retornar.serie;
                // numerosequencia is converted with Convert.ToInt32; null stays null, and a value
                // that does not fit an int throws and takes the catch path.
                retorno.numerosequencia = fnc_arquivodigital_retornar.numerosequencia == null ? (int?)null : Convert.ToInt32(fnc_arquivodigital_retornar.numerosequencia);
                retorno.cnpjcpfcodigoemissor = fnc_arquivodigital_retornar.cnpjcpfcodigoemissor;
                retorno.dtemissao = fnc_arquivodigital_retornar.dtemissao;
                retorno.observacao = pArquivoDigital.observacao;
                retorno.conteudoarquivo = pArquivoDigital.arquivo;
                // A stored name such as nota.xml gives nomearquivo nota and extensao xml. A name
                // without a dot gives an empty extension, and GravarArquivoDestino then builds the
                // file name as the id followed by a lone dot. A null name makes GetExtension
                // return null, so Replace throws and the catch path applies.
                retorno.nomearquivo = System.IO.Path.GetFileNameWithoutExtension(pArquivoDigital.nomearquivo);
                retorno.extensao = System.IO.Path.GetExtension(pArquivoDigital.nomearquivo).Replace(".", string.Empty);
                // tamanho is set only when there is content; otherwise it keeps its default.
                if (retorno.conteudoarquivo != null)
                {
                    retorno.tamanho = retorno.conteudoarquivo.Length;
                }
                retorno.tipoinclusao = 2;
                // dtinc is the current time, so the destination month folder follows the
                // synchronization moment, not dtemissao.
                retorno.dtinc = DateTime.Now;

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".PreencherDadosArquivoDigital", ex, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.processo = null;
                retorno.tipodocumento = null;
            }
            return retorno;

        }


        /// <summary>
        /// Deletes an arquivobinario in its own Transacao. The stored file is removed first through
        /// ExcluirArquivoOrigem, and the database row is deleted only when that succeeds, so a
        /// failed file deletion keeps the row pointing at the file. A missing row returns erro
        /// false with an abort message. A missing configuration throws inside the try and becomes
        /// an erro true response with full details.
        /// </summary>
        public ExcluirArquivoBinarioResponse ExcluirArquivoBinario(long pId)
        {
            ExcluirArquivoBinarioResponse response = new ExcluirArquivoBinarioResponse();

            try
            {
                using (Repositorio.DAL.Contexto.Transacao transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    string mensagem = $"ExcluirArquivoBinario, Id: {pId.ToString()}";
                    log.GravarLog(enuTipoLog.Debug, ToString() + ".ExcluirArquivoBinario", mensagem);


                    // Obtem o registro de arquivo binario origem
                    arquivobinario arquivoBinario = null;
                    using (arquivobinarioRepositorio arquivobinarioRepositorio = new arquivobinarioRepositorio(transacao.getContext()))
                    {
                        arquivoBinario = arquivobinarioRepositorio.Get(x => x.id == pId).FirstOrDefault();
                        if (arquivoBinario == null)
                        {
                            response.erro = false;
                            response.mensagem = $"Processo Abortado! Registro arquivo binario não encontrado.";
                            return response;
                        }

                        // Obtem o registro de configuração de armazenamento
                        configuracaoarmazenamento configuracaoarmazenamento = null;
                        using (configuracaoarmazenamentoRepositorio configuracaoarmazenamentoRepositorio = new configuracaoarmazenamentoRepositorio(transacao.getContext()))
                        {
                            configuracaoarmazenamento = configuracaoarmazenamentoRepositorio.Get(x => x.id == arquivoBinario.idconfiguracaoarmazenamento).FirstOrDefault();
                        }
                        if (configuracaoarmazenamento == null)
                        {
                            throw new Exception($"Processo Abortado! Configuração de armazenamento de ID {arquivoBinario.idconfiguracaoarmazenamento.ToString()} não encontrado.");
                        }

                        // Exclui o arquivo de origem
                        var respExcluirArquivoOrigem = ExcluirArquivoOrigem(arquivoBinario.caminhoarmazenamento, configuracaoarmazenamento);
                        if (respExcluirArquivoOrigem.erro)
                        {
                            response.erro = true;
                            response.mensagem = respExcluirArquivoOrigem.mensagem;
                            return response;
                        }

                        // Exclui o registro do banco de dados.
                        arquivobinarioRepositorio.Excluir(arquivoBinario);
                        arquivobinarioRepositorio.SaveAll();

                    }

                }

                response.erro = false;
                response.mensagem = "Sucesso!";

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ExcluirArquivoBinario", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                response.erro = true;
                response.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
            }

            return response;
        }

        /// <summary>
        /// Calls GoogleDrive.PermissaoProprietario for a Drive-stored file, reusing
        /// SincronizarArmazenamentoResponse for the result. A missing record, or a configuration
        /// that is not type 2, returns erro false with an abort message. A missing configuration or
        /// a Drive failure becomes erro true through the catch.
        /// </summary>
        public SincronizarArmazenamentoResponse AplicarPermissaoProprietario(long pId)
        {
            SincronizarArmazenamentoResponse response = new SincronizarArmazenamentoResponse();

            try
            {
                using (Repositorio.DAL.Contexto.Transacao transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    // Obtem o registro de arquivo binario origem
                    arquivobinario arquivoBinario = null;
                    using (arquivobinarioRepositorio arquivobinarioRepositorio = new arquivobinarioRepositorio(transacao.getContext()))
                    {
                        arquivoBinario = arquivobinarioRepositorio.Get(x => x.id == pId).FirstOrDefault();
                    }
                    if (arquivoBinario == null)
                    {
                        response.erro = false;
                        response.mensagem = $"Processo Abortado! Registro arquivo binario não encontrado.";
                        return response;
                    }

                    // Obtem o registro de configuração de armazenamento
                    configuracaoarmazenamento configuracaoarmazenamento = null;
                    using (configuracaoarmazenamentoRepositorio configuracaoarmazenamentoRepositorio = new configuracaoarmazenamentoRepositorio(transacao.getContext()))
                    {
                        configuracaoarmazenamento = configuracaoarmazenamentoRepositorio.Get(x => x.id == arquivoBinario.idconfiguracaoarmazenamento).FirstOrDefault();
                    }
                    if (configuracaoarmazenamento == null)
                    {
                        throw new Exception($"Processo Abortado! Configuração de armazenamento de ID {arquivoBinario.idconfiguracaoarmazenamento.ToString()} não encontrado.");
                    }

                    if (configuracaoarmazenamento.tipoarmazenamento != 2)
                    {
                        response.erro = false;
                        response.mensagem = $"Processo Abortado! Tipo de armazenamento inválido para definição de propriedade.";
                        return response;
                    }

                    using (GoogleDrive googleDrive = new GoogleDrive(configuracaoarmazenamento.emailcontaservico, configuracaoarmazenamento.emailcontaprincipal, configuracaoarmazenamento.contagoogleworkspace, configuracaoarmazenamento.senhacertificadodigital, configuracaoarmazenamento.certificadodigital))
                    {
                        // The file is identified by the Drive value kept in caminhoarmazenamento;
                        // the account argument is a literal and is not read from the
                        // configuration.
                        googleDrive.PermissaoProprietario(arquivoBinario.caminhoarmazenamento, "proprietario@storage.example");
                    }

                    response.erro = false;
                    response.mensagem = "Sucesso!";
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AplicarPermissaoProprietario", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                response.erro = true;
                response.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
            }

            return response;
        }

        public Arquivo(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // A null parameter object is replaced by a new SolreZo built from the two event-log
            // strings, so log still has flags to read.
            if (pParametroSistema == null)
            {
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }
            // log is built only after ParametroSistema is assigned, because its debug, error,
            // warning and SQL flags come from it.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Runs the fnc_buscadocumentodownload database function for the identifier and returns its
        /// first row, or null when there is none; any exception is logged and also yields null, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public fnc_buscadocumentodownload ExportaArquivo(string pIdentificadorDownload)
        {
            fnc_buscadocumentodownload retorno = null;

            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    using (fnc_buscadocumentodownloadFuncao fnc_buscadocumentodownloadFuncao = new fnc_buscadocumentodownloadFuncao(transacao.getContext()))
                    {
                        retorno = fnc_buscadocumentodownloadFuncao.Executar(pIdentificadorDownload).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ExportaArquivo", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
            return retorno;
        }

        /// <summary>
        /// Loads a binary file, scales it with HelperImage.GetThumbnail and returns it re-encoded
        /// as JPEG in a MemoryStream positioned at 0, together with the loaded record. Returns null
        /// when the record is missing or when any step throws, for example on a non-numeric id.
        /// </summary>
        public RetArquivoBinarioStream GetArquivoBinarioImagemMiniatura(string pId, string pWidth, string pHeight)
        {
            RetArquivoBinarioStream dadosRetorno = null;
            try
            {
                string mensagem = $"GetArquivoBinarioImagemMiniatura, Id: {pId ?? "Não Informado"}";
                log.GravarLog(enuTipoLog.Debug, ToString() + ".GetArquivoBinarioImagemMiniatura", mensagem);

                // Converte os dados recebidos
                int altura = 0;
                // The value read from pWidth is stored in altura and the one from pHeight in
                // largura, each defaulting to 46 when empty or "0"; a non-numeric value makes
                // Convert.ToInt32 throw, and the method returns null.
                if (string.IsNullOrEmpty(pWidth) || (pWidth ?? "") == "0")
                {
                    altura = 46;
                }
                else
                {
                    altura = Convert.ToInt32(pWidth);
                }

                int largura = 0;
                if (string.IsNullOrEmpty(pHeight) || (pHeight ?? "") == "0")
                {
                    largura = 46;
                }
                else
                {
                    largura = Convert.ToInt32(pHeight);
                }

                arquivobinario arquivoBinario = null;
                using (Transacao transacao = new Transacao())
                {
                    // A new LogIncluir bound to this transaction's context replaces the shared log
                    // field before GetArquivoBinario runs; the boolean arguments that the
                    // constructor takes from ParametroSistema are all false here, and the
                    // replacement stays for the rest of this object's life.
                    log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                    transacao.SetProcedureLog(log.GravaLog);
                    // The Transacao closes right after this call; GetArquivoBinario has already
                    // placed the bytes in arquivoBinario, so the image work below needs no
                    // database.
                    arquivoBinario = GetArquivoBinario(transacao, Convert.ToInt64(pId));
                }

                if (arquivoBinario != null)
                {
                    // Helper de imagem
                    HelperImage helperImage = new HelperImage();
                    // The source stream wraps conteudoarquivo; a record with null content makes
                    // the MemoryStream constructor throw ArgumentNullException, which the catch
                    // below handles.
                    Stream streamOriginal = new System.IO.MemoryStream(arquivoBinario.conteudoarquivo);
                    Image image = helperImage.GetThumbnail(streamOriginal, altura, largura);

                    MemoryStream miniImagem = new MemoryStream();
                    image.Save(miniImagem, ImageFormat.Jpeg);
                    // Position is reset to 0 after Save, so the caller reads the JPEG from its
                    // start.
                    miniImagem.Position = 0;

                    dadosRetorno = new RetArquivoBinarioStream();
                    dadosRetorno.arquivobinario = arquivoBinario;
                    dadosRetorno.arquivoStream = miniImagem;
                    return dadosRetorno;
                }
                else
                {
                    mensagem = $"Processo Abortado! Arquivo binário de id {pId} não encontrado.";
                    log.GravarLog(enuTipoLog.Debug, ToString() + ".GetArquivoBinarioImagemMiniatura", mensagem);
                    return null;
                }

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GetArquivoBinarioImagemMiniatura", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
            return dadosRetorno;
        }

        /// <summary>
        /// Returns the arquivobinario row through GetArquivoBinario in a new Transacao, so for
        /// types 2 and 3 the content is downloaded as well. Any exception, such as a missing
        /// configuration or disk file, is logged and turns into null, the same result as a missing
        /// row.
        /// </summary>
        public arquivobinario GetArquivoBinarioHeaderInfo(long pId)
        {
            arquivobinario retorno = null;

            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    retorno = GetArquivoBinario(transacao, pId);
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GetArquivoBinarioHeaderInfo", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
            return retorno;
        }

        /// <summary>
        /// Root for temporary SAC work folders under the application base directory, computed once
        /// when the type is initialized; each GerarArquivoDownloadSAC call works in its own
        /// subfolder.
        /// </summary>
        private static readonly string tempRPTFolder = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TempSAC");

        /// <summary>
        /// Packs the files of a completed SAC download request into one ZIP stored in the request's
        /// conteudoarquivodownload. pIncluirXMLEmissao, pIncluirXMLCancelamento, pIncluirPDFEmissao
        /// and pIncluirPDFFatura gate conteudoarquivoxml, conteudoarquivoxmlcancelamento,
        /// conteudoarquivopdfdocumento and conteudoarquivopdffatura. pMesclarPDFEmissao merges the
        /// document PDFs into one file, and pMesclarIncluirFatura adds the invoice PDFs to that
        /// merge. pCriarPasta picks the folder prefix inside the ZIP. Failures return erro true
        /// with a message.
        /// </summary>
        public RetGerarArquivoDownloadSAC GerarArquivoDownloadSAC(long pIdSolicitacaoDownload, enumCriarPasta pCriarPasta, int pIncluirXMLEmissao, int pIncluirXMLCancelamento, int pIncluirPDFEmissao, int pIncluirPDFFatura, int pMesclarPDFEmissao, int pMesclarIncluirFatura)
        {
            RetGerarArquivoDownloadSAC retorno = new RetGerarArquivoDownloadSAC();
            try
            {

                // At least one of the four include flags must equal 1; any other value, such as 2,
                // counts as off.
                if (pIncluirXMLEmissao != 1 && pIncluirXMLCancelamento != 1 && pIncluirPDFEmissao != 1 && pIncluirPDFFatura != 1)
                {
                    retorno.erro = true;
                    retorno.mensagem = $"Processo Abortado! Não informado os tipos de arquivos para gerar o download.";
                    return retorno;
                }

                // The request, its documents and the final update all use this one Transacao and
                // the request repository opened below.
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (sac_solicitacaodownloadRepositorio sac_solicitacaodownloadRepositorio = new sac_solicitacaodownloadRepositorio(transacao.getContext()))
                    {
                        sac_solicitacaodownload solicitacaodownload = sac_solicitacaodownloadRepositorio.Get(x => x.id == pIdSolicitacaoDownload).FirstOrDefault();
                        if (solicitacaodownload == null)
                        {
                            retorno.erro = true;
                            retorno.mensagem = $"Processo Abortado! Solicitação de download de id {pIdSolicitacaoDownload.ToString()} não encotrada.";
                            return retorno;
                        }

                        // Validar se o processamento foi finalizado
                        if (solicitacaodownload.situacao != 3)
                        {
                            retorno.erro = true;
                            retorno.mensagem = $"Processo Abortado! Solicitação de download de id {pIdSolicitacaoDownload.ToString()} com status diferente de concluído.";
                            return retorno;
                        }

                        // Obter da lista de documentos
                        List<sac_solicitacaodownloaddocumento> listaSolicitacaoDownloadDocumento = null;
                        using (sac_solicitacaodownloaddocumentoRepositorio sac_solicitacaodownloaddocumentoRepositorio = new sac_solicitacaodownloaddocumentoRepositorio(transacao.getContext()))
                        {
                            // Documents are ordered by id; this order fixes the merge order and
                            // decides which entry is kept when two produce the same name in the
                            // ZIP.
                            listaSolicitacaoDownloadDocumento = sac_solicitacaodownloaddocumentoRepositorio.Get(x => x.idsolicitacao == pIdSolicitacaoDownload).OrderBy(x => x.id).ToList();
                        }
                        if (listaSolicitacaoDownloadDocumento == null || listaSolicitacaoDownloadDocumento.Count() == 0)
                        {
                            retorno.erro = true;
                            retorno.mensagem = $"Processo Abortado! Solicitação de download de id {pIdSolicitacaoDownload.ToString()} não possui arquivos disponivéis para download.";
                            return retorno;
                        }

                        // Verificar se pelo menos um registro contem arquivos
                        var resultado = listaSolicitacaoDownloadDocumento.Where(x => x.situacaoxml == 3 || x.situacaoxmlcancelamento == 3 || x.situacaopdf == 3 || x.situacaofatura == 3).ToList();
                        // resultado keeps documents where any of the four situacao fields equals
                        // 3; both loops below iterate only these, and each file kind still checks
                        // its own situacao.
                        if (resultado == null || resultado.Count() == 0)
                        {
                            retorno.erro = true;
                            retorno.mensagem = $"Processo Abortado! Solicitação de download de id {pIdSolicitacaoDownload.ToString()} não possui arquivos disponivéis para download.";
                            return retorno;
                        }

                        // Criar o diretorio temporario, caso não exista
                        string diretorioTemporario = null;
                        try
                        {
                            Repositorio.Util.Arquivo.CreateFolder(tempRPTFolder);
                            // The folder name is the request id, a dash and a new GUID, for
                            // example 42-<guid>, so concurrent calls for the same request use
                            // separate folders. Only the root is created here; the subfolder is
                            // created by the merge step when merging runs.
                            var nomepasta = $"{pIdSolicitacaoDownload.ToString()}-" + Guid.NewGuid().ToString();
                            diretorioTemporario = System.IO.Path.Combine(tempRPTFolder, nomepasta);
                        }
                        catch (Exception ex)
                        {
                            log.GravarLog(enuTipoLog.Error, ToString() + ".GerarArquivoDownloadSAC", ex, true, EventoWindowsLog, EventoWindowsFonte);
                            var message = ex.Message == null ? "" : ex.Message.ToString();
                            var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                            retorno.erro = true;
                            retorno.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                            return retorno;
                        }

                        List<ArquivoParaCompactar> arquivosParaCompactar = new List<ArquivoParaCompactar>();

                        //-- Gerar o arquivo a partir do merge de todos os pdfs
                        try
                        {
                            // The merged PDF is built only when pIncluirPDFEmissao and
                            // pMesclarPDFEmissao are both 1; invoices join it only when
                            // pIncluirPDFFatura and pMesclarIncluirFatura are also 1.
                            if (pIncluirPDFEmissao == 1 && pMesclarPDFEmissao == 1)
                            {
                                // Criar o diretorio temporario, caso não exista
                                Repositorio.Util.Arquivo.CreateFolder(diretorioTemporario);
                                var listaArquivoBinario = new List<arquivobinario>();

                                // The merged file is named from the request id, for example
                                // Solicitacao_42.pdf for request 42.
                                var nomeArquivo = $"Solicitacao_{pIdSolicitacaoDownload.ToString()}.pdf";
                                var diretorioNomeArquivo = System.IO.Path.Combine(diretorioTemporario, nomeArquivo);
                                // tipoInclusao is a running counter of insertion order; the list
                                // is later sorted by it, so the merged file keeps the order in
                                // which entries were added.
                                var tipoInclusao = 0;

                                //-- Obter a lista de pdfs para merge
                                foreach (var arquivo in resultado)
                                {
                                    if (arquivo.situacaofatura == 3 && pIncluirPDFFatura == 1 && pMesclarIncluirFatura == 1)
                                    {
                                        // An invoice shared by several documents is merged once:
                                        // an entry already added with tipodocumento 7 and the same
                                        // grupo, empresa, filialfatura, unidadefatura and
                                        // sequenciafatura is skipped. Example: documents A and B
                                        // on the same invoice, both with ready PDFs, give the
                                        // order invoice (1), A (2), B (3).
                                        if (listaArquivoBinario.Where(x => x.tipodocumento == 7 && x.grupo == arquivo.grupo && x.empresa == arquivo.empresa && x.filial == arquivo.filialfatura && x.unidade == arquivo.unidadefatura && x.numerosequencia == arquivo.sequenciafatura).FirstOrDefault() == null)
                                        {
                                            tipoInclusao++;
                                            listaArquivoBinario.Add(new arquivobinario()
                                            {
                                                conteudoarquivo = arquivo.conteudoarquivopdffatura,
                                                tipodocumento = 7,
                                                grupo = arquivo.grupo,
                                                empresa = arquivo.empresa,
                                                filial = arquivo.filialfatura,
                                                unidade = arquivo.unidadefatura,
                                                diferenciadornumero = 1,
                                                serie = 1,
                                                numerosequencia = arquivo.sequenciafatura,
                                                tipoinclusao = tipoInclusao
                                            });
                                        }
                                    }

                                    if (arquivo.situacaopdf == 3)
                                    {
                                        tipoInclusao++;
                                        // Document PDFs carry constant values in the identifying
                                        // fields and no tipodocumento, so the invoice duplicate
                                        // check never matches them and every ready document PDF is
                                        // added.
                                        listaArquivoBinario.Add(new arquivobinario()
                                        {
                                            conteudoarquivo = arquivo.conteudoarquivopdfdocumento,
                                            grupo = 1,
                                            empresa = 1,
                                            filial = 1,
                                            unidade = 1,
                                            diferenciadornumero = 1,
                                            serie = 1,
                                            numerosequencia = 1,
                                            tipoinclusao = tipoInclusao
                                        });
                                    }
                                }

                                // If no entry qualifies, no merged file is produced, and the loop
                                // below may still add separate files.
                                if (listaArquivoBinario.Count() > 0)
                                {
                                    var listaPDFMerge = new List<envPDF>();
                                    int sequenciaPDF = 0;
                                    foreach (var arquivo in listaArquivoBinario.OrderBy(x => x.tipoinclusao).ToList())
                                    {
                                        // sequenciaPDF numbers the sorted entries from 1 and is
                                        // passed to each envPDF together with its bytes.
                                        sequenciaPDF++;

                                        // Adiciona o arquivo para fazer o merge
                                        envPDF envPDF = new envPDF(sequenciaPDF, arquivo.conteudoarquivo);
                                        listaPDFMerge.Add(envPDF);
                                    }

                                    // Gerar o arquivo com todos os pdfs.
                                    new PDF().Merge(diretorioNomeArquivo, listaPDFMerge);
                                    // PDF.Merge writes the result into the temporary folder, and
                                    // the bytes are read back so the file can be added to the ZIP
                                    // at its root, with no folder prefix, as the first entry in
                                    // the list.
                                    var conteudoarquivoMerge = Repositorio.Util.Arquivo.BuscaArquivoByte(diretorioNomeArquivo);
                                    arquivosParaCompactar.Add(new ArquivoParaCompactar(nomeArquivo, conteudoarquivoMerge));

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            log.GravarLog(enuTipoLog.Error, ToString() + ".GerarArquivoDownloadSAC", ex, true, EventoWindowsLog, EventoWindowsFonte);
                            var message = ex.Message == null ? "" : ex.Message.ToString();
                            var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                            retorno.erro = true;
                            retorno.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                            return retorno;
                        }

                        try
                        {
                            foreach (var arquivo in resultado)
                            {
                                // Verificar o tipo de diretório
                                string nomeDiretorio = null;

                                // Folder prefix per document: POREMISSOR uses cnpjcpfcodigoemissor
                                // and POREMITENTE uses cnpjcpfcodigopagadorfrete, both falling
                                // back to the root when empty. POFATURA uses
                                // grupo-empresa-filialfatura-unidadefatura-diferenciadornumerofatura_numerofatura,
                                // for example 1-2-3-4-1_900 followed by a backslash, or
                                // NAOFATURADO when numerofatura is null. Each prefix ends with a
                                // backslash before the file name.
                                if (pCriarPasta == enumCriarPasta.POREMISSOR && !string.IsNullOrEmpty(arquivo.cnpjcpfcodigoemissor))
                                {
                                    nomeDiretorio = arquivo.cnpjcpfcodigoemissor + @"\";
                                }
                                else if (pCriarPasta == enumCriarPasta.POREMITENTE && !string.IsNullOrEmpty(arquivo.cnpjcpfcodigopagadorfrete))
                                {
                                    nomeDiretorio = arquivo.cnpjcpfcodigopagadorfrete + @"\";
                                }
                                else if (pCriarPasta == enumCriarPasta.POFATURA)
                                {
                                    if (arquivo.numerofatura != null)
                                    {
                                        nomeDiretorio = $"{arquivo.grupo}-{arquivo.empresa}-{arquivo.filialfatura}-{arquivo.unidadefatura}-{arquivo.diferenciadornumerofatura}_{arquivo.numerofatura}" + @"\";
                                    }
                                    else
                                    {
                                        nomeDiretorio = $"NAOFATURADO" + @"\";
                                    }
                                }
                                else
                                {
                                    nomeDiretorio = @"";
                                }

                                // Each entry is added only if no earlier entry has the same full
                                // name; without folders, documents sharing a file name keep only
                                // the first one in id order.
                                if (arquivo.situacaoxml == 3 && pIncluirXMLEmissao == 1)
                                {
                                    var cNomeArquivo = nomeDiretorio + arquivo.nomearquivoxml;
                                    if (arquivosParaCompactar.Where(x => x.nome == cNomeArquivo).FirstOrDefault() == null)
                                    {
                                        // XML content is held as a string and turned into bytes by
                                        // generateByteFromString, while the PDF contents are byte
                                        // arrays used as they are.
                                        arquivosParaCompactar.Add(new ArquivoParaCompactar(cNomeArquivo, Repositorio.Util.Arquivo.generateByteFromString(arquivo.conteudoarquivoxml)));
                                    }
                                }

                                if (arquivo.situacaoxmlcancelamento == 3 && pIncluirXMLCancelamento == 1)
                                {
                                    var cNomeArquivo = nomeDiretorio + arquivo.nomearquivoxmlcancelamento;
                                    if (arquivosParaCompactar.Where(x => x.nome == cNomeArquivo).FirstOrDefault() == null)
                                    {
                                        arquivosParaCompactar.Add(new ArquivoParaCompactar(cNomeArquivo, Repositorio.Util.Arquivo.generateByteFromString(arquivo.conteudoarquivoxmlcancelamento)));
                                    }
                                }

                                // Separate document PDFs are skipped when merging was requested,
                                // because they went into the merged file.
                                if (arquivo.situacaopdf == 3 && pIncluirPDFEmissao == 1 && pMesclarPDFEmissao != 1)
                                {
                                    var cNomeArquivo = nomeDiretorio + arquivo.nomearquivopdfdocumento;
                                    if (arquivosParaCompactar.Where(x => x.nome == cNomeArquivo).FirstOrDefault() == null)
                                    {
                                        arquivosParaCompactar.Add(new ArquivoParaCompactar(cNomeArquivo, arquivo.conteudoarquivopdfdocumento));
                                    }
                                }

                                if (arquivo.situacaofatura == 3 && pIncluirPDFFatura == 1)
                                {
                                    // Invoices are left out of the separate files when both merge
                                    // flags are 1, matching the condition under which the merge
                                    // step includes them.
                                    if (!(pMesclarPDFEmissao == 1 && pMesclarIncluirFatura == 1))
                                    {
                                        var cNomeArquivo = nomeDiretorio + arquivo.nomearquivopdffatura;
                                        if (arquivosParaCompactar.Where(x => x.nome == cNomeArquivo).FirstOrDefault() == null)
                                        {
                                            arquivosParaCompactar.Add(new ArquivoParaCompactar(cNomeArquivo, arquivo.conteudoarquivopdffatura));
                                        }
                                    }
                                }


                            }

                            // This happens when the flags select only file kinds whose situacao is
                            // not 3 for any document in resultado.
                            if (arquivosParaCompactar.Count() == 0)
                            {
                                retorno.erro = true;
                                retorno.mensagem = $"Processo Abortado! Solicitação de download de id {pIdSolicitacaoDownload.ToString()} não foram encontrados arquivos para gerar o download.";
                                return retorno;
                            }
                            // CompressZip builds the archive from the collected names and bytes;
                            // the whole request entity is then updated with Atualizar, without a
                            // property list, and saved.
                            var conteudoByte = Repositorio.Util.ArquivoCompactado.CompressZip(arquivosParaCompactar);

                            // Atualiza os dados da solicitação de download
                            solicitacaodownload.conteudoarquivodownload = conteudoByte;
                            sac_solicitacaodownloadRepositorio.Atualizar(solicitacaodownload);
                            sac_solicitacaodownloadRepositorio.SaveAll();

                        }
                        catch (Exception ex)
                        {
                            log.GravarLog(enuTipoLog.Error, ToString() + ".GerarArquivoDownloadSAC", ex, true, EventoWindowsLog, EventoWindowsFonte);
                            var message = ex.Message == null ? "" : ex.Message.ToString();
                            var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                            retorno.erro = true;
                            retorno.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                            return retorno;
                        }
                        finally
                        {
                            // Exclui os arquivos, se existir
                            try
                            {
                                // The finally runs on the success path and on the error return of
                                // the packing step, deleting the temporary folder; a delete
                                // failure is swallowed, so it cannot replace the result.
                                Repositorio.Util.Arquivo.ExcluirDiretorio(diretorioTemporario);
                            }
                            catch (Exception) { }
                        }
                        
                    }
                }

                // Success is reported after the using blocks close; the ZIP was already saved
                // inside them.
                retorno.erro = false;
                retorno.mensagem = "Sucesso!";
                return retorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GerarArquivoDownloadSAC", ex, true, EventoWindowsLog, EventoWindowsFonte);
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = $"Erro SolreZo, Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace}";
                return retorno;
            }
        }
    }
}
