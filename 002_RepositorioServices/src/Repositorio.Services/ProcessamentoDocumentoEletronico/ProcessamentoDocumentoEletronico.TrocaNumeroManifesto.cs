/*
 * Swaps a manifesto's print number for a definitive one, together with the linked afretamento's
 * number when there is one. The method first runs its checks in order: company configuration, unit
 * parameters, the afretamento printing-order rule, the print configuration and a database
 * pre-check. It then triggers the averbação. Only after that does it begin a transaction, lock the
 * unit's documents, call the number-swap database function, swap the afretamento number if needed,
 * and commit. Each refusal writes the same message to both GravarLog and
 * GravarLogDocumentoAutomatico and returns without throwing, so callers see no result or
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Repositorio.Entidades;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using System.Data.OleDb;
using Repositorio.Util;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System.Security.Cryptography;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL;
using Funcoes = Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Troca o número do manifesto na impressão
        /// </summary>
        /// <param name="pManifesto">Manifesto a ser impresso</param>
        private void trocarNumeroManifesto(manifesto pManifesto, Transacao pTransacao, LogIncluir plog)
        {
            // Holds the text of whichever check refuses the print, so the general log and the
            // automatic-document log in each branch record the same message.
            string mensagem = "";
            // Each DAL helper is built on pTransacao.getContext(), so these calls share the
            // context of the transaction that is begun, committed or rolled back further down.
            Funcoes.fnc_verifica_dados_imprimirFuncao fnc_verifica_dados_imprimirDAL = new Funcoes.fnc_verifica_dados_imprimirFuncao(pTransacao.getContext());
            Funcoes.fnc_conhecimento_busca_numeroFuncao fnc_conhecimento_busca_numeroDAL = new Funcoes.fnc_conhecimento_busca_numeroFuncao(pTransacao.getContext());
            Funcoes.fnc_busca_faturas_documentosFuncao fnc_busca_faturas_documentosDAL = new Funcoes.fnc_busca_faturas_documentosFuncao(pTransacao.getContext());
            Funcoes.fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoDAL = new Funcoes.fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao(pTransacao.getContext());

            // The outer try covers the lookups and pre-checks, all of which run before
            // pTransacao.Begin(). Its catch therefore only logs and does no rollback.
            try
            {
                // Company configuration is keyed by grupo and empresa, and the unit parameter by
                // grupo, empresa, filial, unidade and the enuParametro.AverbarCTe code. A missing
                // row comes back as null and is handled by the checks below.
                empresa_configuracao ECobj = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(pManifesto.grupo, pManifesto.empresa);
                unidade_parametro unidade_parametroObj = new unidade_parametroRepositorio(pTransacao.getContext()).Find(pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, (int)enuParametro.AverbarCTe);
                filial filialObj = new filialRepositorio(pTransacao.getContext()).Find(pManifesto.grupo, pManifesto.empresa, pManifesto.filial);

                // Without company configuration the method stops with a warning. No transaction
                // has been begun yet, so there is nothing to roll back.
                if (ECobj == null)
                {
                    mensagem = string.Format("Grupo - {0}, Empresa - {1} não possui configurações informada.", pManifesto.grupo, pManifesto.empresa);
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroManifesto", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
                    return;
                }

                // Same rule for the unit parameter row. Its imprimirafretamentoaposdocumento field
                // is read by the next check, so this null test must stay before it.
                if (unidade_parametroObj == null)
                {
                    mensagem = string.Format("Grupo - {0}, Empresa - {1}, Filial - {2}, Unidade - {3} não possui parâmetros informado.", pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade);
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroManifesto", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
                    return;
                }


                // Refuses when all four conditions hold: an afretamento number exists,
                // pagamentoeletronicofrete is 1 or 3, that number is above 1,000,000, and the unit
                // is set not to print the afretamento after the document. Example:
                // numeroafretamento 1000001 with pagamentoeletronicofrete 3 and the parameter set
                // to Nao stops here. The same case with pagamentoeletronicofrete 2 continues.
                if (
                    pManifesto.numeroafretamento != null &&
                    new int[] { 1, 3 }.Contains(pManifesto.pagamentoeletronicofrete) &&
                    pManifesto.numeroafretamento > 1000000 &&
                    unidade_parametroObj.imprimirafretamentoaposdocumento == (int)enuParametroImprimirAfretamentoAposDocumento.Nao
                )
                {
                    // The message asks the user to print the afretamento first, because this
                    // unit's parameter forbids printing it after the manifesto.
                    mensagem = "Esta parametrizado para não imprimir o afretamento após a impressão do manifesto.\r\nFavor imprimir o afretamento antes de imprimir o manifesto.";
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroManifesto", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
                    return;
                }

                // VERIFICA TIPO DE DOCUMENTO A SER IMPRESSO
                ConfiguracaoImpressao ConfiguracaoImpressaoObj = BuscarConfiguracaoImpressao(
                        pTransacao,
                        (int)enuCTRC.Manifesto,
                        pManifesto.grupo,
                        pManifesto.empresa,
                        pManifesto.filial,
                        pManifesto.unidade,
                        pManifesto.diferenciadornumero,
                        pManifesto.serie,
                        pManifesto.numero,
                        null,
                        null,
                        pManifesto.codigousuario.Value
                    );

                // A non-empty Mensagem from BuscarConfiguracaoImpressao means the print
                // configuration refused. Otherwise its diferenciador, série, CNPJ/CPF code, number
                // range, control number and situation filter are used in both database calls
                // below, in place of the manifesto's own diferenciador and série.
                if (!string.IsNullOrEmpty(ConfiguracaoImpressaoObj.Mensagem))
                {
                    mensagem = ConfiguracaoImpressaoObj.Mensagem;
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroManifesto", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
                    return;
                }

                // Arguments are passed as literal strings in the function's positional order. The
                // CNPJ/CPF code is wrapped in single quotes with inner quotes doubled, so 12'3
                // becomes '12''3', and an empty or null code becomes NULL. Here codigousuario
                // comes before the number range, and the control number and 'I' are also sent. The
                // swap call below uses a different order, so keep each list matched to its own
                // function.
                List<fnc_verifica_dados_imprimir> fnc_verifica_dados_imprimirLst = fnc_verifica_dados_imprimirDAL.ExecuteProc(
                    "fnc_verifica_dados_imprimir",
                    "23",
                    pManifesto.grupo.ToString(),
                    pManifesto.empresa.ToString(),
                    pManifesto.filial.ToString(),
                    pManifesto.unidade.ToString(),
                    ConfiguracaoImpressaoObj.DiferenciadorNumeroaserUtilizado.ToString(),
                    ConfiguracaoImpressaoObj.SerieaserUtilizada.ToString(),
                    pManifesto.numero.ToString(),
                    string.IsNullOrEmpty(ConfiguracaoImpressaoObj.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + ConfiguracaoImpressaoObj.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                    "NULL",
                    pManifesto.codigousuario.ToString(),
                    ConfiguracaoImpressaoObj.NumeroInicialASerImpresso.ToString(),
                    ConfiguracaoImpressaoObj.NumerofinalaSerImpresso.ToString(),
                    "'I'",
                    ConfiguracaoImpressaoObj.NumeroControleFormulario.ToString(),
                    ConfiguracaoImpressaoObj.NumeroInicial.ToString(),
                    ConfiguracaoImpressaoObj.FiltrarPorSituacao == null ? "NULL" : ConfiguracaoImpressaoObj.FiltrarPorSituacao.ToString()
                );

                // Only the first returned row is read. A non-empty mensagem in it means the
                // database check refused the print.
                fnc_verifica_dados_imprimir fnc_verifica_dados_imprimirObj = fnc_verifica_dados_imprimirLst.FirstOrDefault();

                if (!string.IsNullOrEmpty(fnc_verifica_dados_imprimirObj.mensagem))
                {
                    mensagem = fnc_verifica_dados_imprimirObj.mensagem;
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroManifesto", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
                    return;
                }
                // BUSCA O AVERBADOR VINCULO PARA REALIZAR A AVERBAÇÃO
                if (!EmitirAverbacaoManifesto(pManifesto, pTransacao, plog))
                {
                    // When EmitirAverbacaoManifesto returns false this method returns without
                    // logging. This call runs before pTransacao.Begin(), so it is not inside the
                    // block that the rollbacks below undo.
                    return;
                }

                // From Begin onward, every refusal calls Rollback before returning, and an
                // exception is rolled back in the catch. Commit is reached only when no branch
                // returned early.
                try
                {
                    pTransacao.Begin();

                    // BLOQUEAR O ULTIMO DOCUMENTO DA UNIDADE MAIOR QUE UM MILHAO PARA NÃO PERMITIR EMISSÃO ATÉ QUE O DOCUMENTO ATUAL NÃO SEJA EMITIDO
                    manifestoRepositorio manifestoRepositorioDAL = new manifestoRepositorio(pTransacao.getContext());
                    // The lock is taken inside the transaction, before the swap, so it is released
                    // together with the swap by either Commit or Rollback.
                    manifestoRepositorioDAL.BloquerManifestoMaiorUmMilhao(pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade);

                    Funcoes.fnc_troca_numeros_documentos_na_impressaoFuncao fnc_troca_numeros_documentos_na_impressaoDAL = new Funcoes.fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext());

                    // Same argument conventions as the pre-check above (quoted CNPJ/CPF, NULL
                    // placeholders), but here codigousuario comes after the number range. The
                    // first returned row carries the start and end numbers that were assigned.
                    fnc_troca_numeros_documentos_na_impressao fnc_troca_numeros_documentos_na_impressaoObj = fnc_troca_numeros_documentos_na_impressaoDAL.ExecuteProc<fnc_troca_numeros_documentos_na_impressao>(
                        "fnc_troca_numeros_documentos_na_impressao",
                        "23",
                        pManifesto.grupo.ToString(),
                        pManifesto.empresa.ToString(),
                        pManifesto.filial.ToString(),
                        pManifesto.unidade.ToString(),
                        ConfiguracaoImpressaoObj.DiferenciadorNumeroaserUtilizado.ToString(),
                        ConfiguracaoImpressaoObj.SerieaserUtilizada.ToString(),
                        pManifesto.numero.ToString(),
                        string.IsNullOrEmpty(ConfiguracaoImpressaoObj.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + ConfiguracaoImpressaoObj.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                        "NULL",
                        ConfiguracaoImpressaoObj.NumeroInicialASerImpresso.ToString(),
                        ConfiguracaoImpressaoObj.NumerofinalaSerImpresso.ToString(),
                        pManifesto.codigousuario.ToString(),
                        ConfiguracaoImpressaoObj.NumeroInicial.ToString(),
                        ConfiguracaoImpressaoObj.FiltrarPorSituacao == null ? "NULL" : ConfiguracaoImpressaoObj.FiltrarPorSituacao.ToString()
                    ).FirstOrDefault();

                    // A zero in either returned number means the swap did not assign numbers. For
                    // example, a result of (5, 0) or (0, 0) rolls back the lock and whatever the
                    // function changed.
                    if (
                        fnc_troca_numeros_documentos_na_impressaoObj.numeroinicialaserretornado == 0 ||
                        fnc_troca_numeros_documentos_na_impressaoObj.numerofinalaserretornado == 0
                    )
                    {
                        pTransacao.Rollback();

                        mensagem = string.Format("Não foi possível imprimir o documento, (tipodocumento, Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Serie, Numero) = ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}).", (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroManifesto", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                        plog.GravarLogDocumentoAutomatico(
                            (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                            mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                        );
                        return;
                    }

                    // This applies only to the number test. Unlike the earlier guard,
                    // pagamentoeletronicofrete and the unit parameter are not checked here. So
                    // numeroafretamento 1000005 with pagamentoeletronicofrete 2 passes the guard
                    // and is swapped here, in the same transaction.
                    if (
                        pManifesto.numeroafretamento != null &&
                        pManifesto.numeroafretamento > 1000000
                        )
                    {
                        // The afretamento key takes grupo and empresa from the manifesto, but
                        // filial, unidade and diferenciador from the manifesto's own afretamento
                        // fields, since they can differ from the manifesto's.
                        afretamento afretamentoObj = new afretamentoRepositorio(pTransacao.getContext()).Find(
                            pManifesto.grupo, pManifesto.empresa, pManifesto.filialafretamento, pManifesto.unidadeafretamento, pManifesto.diferenciadornumeroafretamento, pManifesto.numeroafretamento
                        );

                        if (afretamentoObj != null)
                        {


                            // trocarNumeroAfretamento reports its outcome through erro and
                            // mensagem rather than by throwing. An erro result rolls back the
                            // whole transaction, including the manifesto's swap, so neither number
                            // change is kept.
                            var trocaNumeroAfretamentoApos = trocarNumeroAfretamento(afretamentoObj, pTransacao, plog);

                            if (trocaNumeroAfretamentoApos.erro)
                            {
                                pTransacao.Rollback();
                                // The general log entry is keyed by the afretamento's own identity
                                // and document type. The automatic-document log below stays keyed
                                // by the manifesto, so the event can be found under either
                                // document.
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroAfretamento", trocaNumeroAfretamentoApos.mensagem, tipodocumento: (int)enuCTRC.Afretamento, grupo: afretamentoObj.grupo, empresa: afretamentoObj.empresa, filial: afretamentoObj.filial, unidade: afretamentoObj.unidade, diferenciadornumero: afretamentoObj.diferenciadornumero, numero: afretamentoObj.numero);
                                plog.GravarLogDocumentoAutomatico(
                            (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroAfretamento",
                            trocaNumeroAfretamentoApos.mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                        );

                                return;
                            }
                        }
                        else
                        {
                            // A manifesto that points to an afretamento number above 1,000,000
                            // which cannot be found also rolls back, so the manifesto's swapped
                            // number is not kept without it.
                            pTransacao.Rollback();
                            mensagem = string.Format("Não foi possível encontrar o afretamento vinculado ao manifesto.");
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroAfretamento", mensagem, tipodocumento: (int)enuCTRC.Manifesto, grupo: pManifesto.grupo, empresa: pManifesto.empresa, filial: pManifesto.filial, unidade: pManifesto.unidade, diferenciadornumero: pManifesto.diferenciadornumero, serie: pManifesto.serie, numero: pManifesto.numero);
                            plog.GravarLogDocumentoAutomatico(
                                (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroAfretamento",
                                mensagem, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                            );
                            return;
                        }
                    }

                    // Reached only when the swap returned non-zero start and end numbers and, when
                    // required, the afretamento was found and swapped without error.
                    pTransacao.Commit();
                }
                catch (Exception @e)
                {
                    // An exception after Begin is rolled back and logged with the exception
                    // object, both to the Windows event log parameters and to the
                    // automatic-document log. It is not rethrown, so the caller cannot tell this
                    // apart from success.
                    pTransacao.Rollback();
                    plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".trocarNumeroManifesto", null, null, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero, null, null, null, null, @e, EventoWindowsLog, EventoWindowsFonte);
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        @e, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
                }
            }
            catch (Exception @e)
            {
                // Catches exceptions from the lookups and pre-checks, and anything thrown from
                // inside the inner catch. It logs them the same way as the inner catch but does
                // not call Rollback.
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".trocarNumeroManifesto", null, null, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero, null, null, null, null, @e, EventoWindowsLog, EventoWindowsFonte);
                plog.GravarLogDocumentoAutomatico(
                        (int)enuAcaoLog.Other, ParametroSistema.CodigoServico, 0, (global::Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica)enuRotinaEmissaoAutomatica.TrocarNumerosDocumentosNaImpressao, this.ToString() + ".trocarNumeroManifesto",
                        @e, pManifesto.codigousuario.Value, (int)enuCTRC.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero
                    );
            }
        }
    }
}
