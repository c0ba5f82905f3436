/*
 * Builds an invoice payload from database function results, posts it through the
 * SI_ProcessaFatura_SyncService web service proxy, and turns the reply into a RetornoWS.
 * EnviarFatura is the entry point. It calls MontarEnvio first, so the credential checks and data
 * lookups run before any network call. It then sends the payload with the integration's user and
 * password and maps the first reply entry to success or error. MontarEnvio reads within the
 * caller's Transacao: one row set for the header and items, plus a list of referenced fiscal
 * documents. Exceptions on either path are caught in EnviarFatura and returned as an error result
 * rather than rethrown.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.BelnenorFatura;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Repositorio.Services.SolreZo.EnviarFatura
{
    /// <summary>
    /// Apart from the logger and names given at construction it keeps no state, so each call builds
    /// and sends its own payload independently.
    /// </summary>
    public class Belnenor
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;

        /// <summary>
        /// Logger supplied by the caller; every entry written here carries the integration's id so
        /// it can be traced back to that integration.
        /// </summary>
        private LogIncluir log;

        public Belnenor(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.log = plog;
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
        }

        /// <summary>
        /// erro is false only when the first reply entry has number "100" together with the exact
        /// success text. Any other reply, an empty or null reply, or an exception inside the try
        /// block gives erro true with an explanatory mensagem.
        /// </summary>
        public RetornoWS EnviarFatura(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl, Ambiente pAmbiente, fatura pFatura)
        {
            RetornoWS retorno = new RetornoWS();
            try
            {

                // Built before the proxy is created, so missing credentials or missing invoice
                // data abort with an exception before any request is sent.
                DT_ProcessaFatura pFatura_envio = MontarEnvio(pTransacao, pCadastroIntegracao, pFatura);

                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".EnviarFatura", "Credenciais",
                        null, 998, pCadastroIntegracao.id, 35);
                SI_ProcessaFatura_SyncService si = new SI_ProcessaFatura_SyncService();
                si.Url = pUrl;
                // MontarEnvio has already rejected an empty user or password, so both values
                // reaching here are non-empty.
                si.Credentials = new NetworkCredential(pCadastroIntegracao.usuario, pCadastroIntegracao.senha);

                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".EnviarFatura", "Envio Fatura",
                        null, 998, pCadastroIntegracao.id, 35);
                // Synchronous call that blocks until the service answers; failures raised by the
                // proxy surface as exceptions and are handled by the catch below.
                DT_ProcessaFaturaResponseDados[] response = si.SI_ProcessaFatura_Sync(pFatura_envio);

                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".EnviarViagem", "Processando retorno ",
                        null, 998, pCadastroIntegracao.id, 35);

                // Both the code and the message must match exactly (ordinal, case-sensitive), so
                // number "100" with any other text is reported as an error carrying that text.
                // Only the first entry is examined. On an empty array First() throws
                // InvalidOperationException, which also ends in the catch.
                if (response.First().number == "100" && response.First().message == "Documento enviado com sucesso!")
                {
                    retorno.erro = false;
                    retorno.mensagem = "Sucesso";
                }
                else
                {
                    retorno.erro = true;
                    retorno.mensagem = response.First().message;
                }

            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarViagem", e.Message,
                            null, 998, pCadastroIntegracao.id, 35);
                // Message, inner exception and stack trace are packed into one string, with empty
                // text for any null part, so the caller gets full detail without receiving the
                // exception itself.
                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};",
                                                                Message, InnerException, StackTrace);
                return retorno;
            }
            return retorno;
        }

        /// <summary>
        /// Checks credentials first, then maps the rows returned for the invoice's
        /// grupo/empresa/filial/unidade/sequencia key into the header-plus-items structure the
        /// service expects. Throws when the user or password is empty and when the row list is
        /// null; on an empty list the first First() call throws. Sends nothing itself.
        /// </summary>
        public DT_ProcessaFatura MontarEnvio(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, fatura pFatura)
        {

            if (string.IsNullOrEmpty(pCadastroIntegracao.usuario))
                throw new Exception("Usuario não informado nas configurações da integração");
            if (string.IsNullOrEmpty(pCadastroIntegracao.senha))
                throw new Exception("Senha não informado nas configurações da integração");

            // The database function runs on the caller's transaction context, so it reads inside
            // the same transaction as the lookups that found pFatura.
            List<fnc_enviarfatura_retornadados> lstFnc_enviarfatura_retornadados = new fnc_enviarfatura_retornadadosFuncao(pTransacao.getContext()).Executar(pFatura.grupo, pFatura.empresa, pFatura.filial, pFatura.unidade, pFatura.sequencia);
            if (lstFnc_enviarfatura_retornadados == null)
                throw new Exception("Dados da Fatura" + pFatura.grupo + "/" + pFatura.empresa + "/" + pFatura.filial + "/" + pFatura.unidade + "/" + pFatura.sequencia + " não foram retornados");

            DT_ProcessaFatura pFatura_envio = new DT_ProcessaFatura();
            DT_ProcessaFaturaDados DT_ProcessaFaturaDados = new DT_ProcessaFaturaDados();

            // Header fields (pre-invoice number and date, invoice number and dates,
            // codTranspMatriz) are read from the first row only; values in later rows are ignored
            // for the header.
            DT_ProcessaFaturaDados.numeroPreFatura = lstFnc_enviarfatura_retornadados.First().numeroPreFatura;
            // Optional dates are copied only when present; otherwise the payload field keeps
            // whatever value the generated type starts with.
            if (lstFnc_enviarfatura_retornadados.First().dataPreFatura.HasValue)
                DT_ProcessaFaturaDados.dataPreFatura = lstFnc_enviarfatura_retornadados.First().dataPreFatura.Value;
            DT_ProcessaFaturaDados.numeroFatura = lstFnc_enviarfatura_retornadados.First().numeroFatura;
            if (lstFnc_enviarfatura_retornadados.First().dataVencFatura.HasValue)
                DT_ProcessaFaturaDados.dataVencFatura = lstFnc_enviarfatura_retornadados.First().dataVencFatura.Value;
            if (lstFnc_enviarfatura_retornadados.First().dataFatura.HasValue)
                DT_ProcessaFaturaDados.dataFatura = lstFnc_enviarfatura_retornadados.First().dataFatura.Value;
            DT_ProcessaFaturaDados.codTranspMatriz = lstFnc_enviarfatura_retornadados.First().codTranspMatriz;

            List<DT_ProcessaFaturaDadosItens> lstItens = new List<DT_ProcessaFaturaDadosItens>();

            // Each returned row, the first included, becomes one item. For example, three rows
            // give an itens array of three entries, all under the header taken from row one.
            foreach (fnc_enviarfatura_retornadados itens in lstFnc_enviarfatura_retornadados)
            {
                DT_ProcessaFaturaDadosItens DT_ProcessaFaturaDadosItens = new DT_ProcessaFaturaDadosItens();
                DT_ProcessaFaturaDadosItens.codTranspEmit = itens.codTranspEmit;
                // Values such as the document model, freight amounts and tax figures pass through
                // ToString() because the payload fields are strings; for numeric types the text
                // follows the current culture's formatting.
                DT_ProcessaFaturaDadosItens.modeloDocFiscal = itens.modeloDocFiscal.ToString();
                DT_ProcessaFaturaDadosItens.numeroDocFiscal = itens.numeroDocFiscal;
                DT_ProcessaFaturaDadosItens.serieDocFiscal = itens.serieDocFiscal;

                if (itens.dataDocFiscal.HasValue)
                {
                    DT_ProcessaFaturaDadosItens.dataDocFiscal = itens.dataDocFiscal.Value;
                }
                DT_ProcessaFaturaDadosItens.chaveCTe = itens.chaveCTe;

                // Transport and tax values go into separate nested objects that are attached to
                // the item, mirroring the payload's layout.
                DT_ProcessaFaturaDadosItensTransporte DT_ProcessaFaturaDadosItensTransporte = new DT_ProcessaFaturaDadosItensTransporte();
                DT_ProcessaFaturaDadosItensTransporte.docTransporte = itens.docTransporte;
                DT_ProcessaFaturaDadosItensTransporte.difValorFrete = itens.difValorFrete.ToString();
                DT_ProcessaFaturaDadosItensTransporte.valorFrete = itens.valorFrete.ToString();
                DT_ProcessaFaturaDadosItens.transporte = DT_ProcessaFaturaDadosItensTransporte;

                DT_ProcessaFaturaDadosItensImpostos DT_ProcessaFaturaDadosItensImpostos = new DT_ProcessaFaturaDadosItensImpostos();
                DT_ProcessaFaturaDadosItensImpostos.aliquotaICMS = itens.aliquotaICMS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.baseICMS = itens.baseICMS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.valorICMS = itens.valorICMS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.aliquotaICMSST = itens.aliquotaICMSST.ToString();
                DT_ProcessaFaturaDadosItensImpostos.ivaICMSST = itens.ivaICMSST.ToString();
                DT_ProcessaFaturaDadosItensImpostos.baseICMSST = itens.baseICMSST.ToString();
                DT_ProcessaFaturaDadosItensImpostos.valorICMSST = itens.valorICMSST.ToString();

                DT_ProcessaFaturaDadosItensImpostos.aliquotaPIS = itens.aliquotaPIS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.basePIS = itens.basePIS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.valorPIS = itens.valorPIS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.aliquotaCOFINS = itens.aliquotaCOFINS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.baseCOFINS = itens.baseCOFINS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.valorCOFINS = itens.valorCOFINS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.aliquotaISS = itens.aliquotaISS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.baseISS = itens.baseISS.ToString();
                DT_ProcessaFaturaDadosItensImpostos.valorISS = itens.valorISS.ToString();


                DT_ProcessaFaturaDadosItens.impostos = DT_ProcessaFaturaDadosItensImpostos;

                List<DT_ProcessaFaturaDadosItensDocFiscalRef> lstDT_ProcessaFaturaDadosItensDocFiscalRef = new List<DT_ProcessaFaturaDadosItensDocFiscalRef>();


                // This query is keyed by pFatura's origin-document fields, not by the current row.
                // It therefore runs once per item with identical arguments, and every item gets an
                // equivalent docFiscalRef list.
                List<fnc_enviarfatura_retornadados_documentos> lstFnc_enviarfatura_retornadados_documentos =
                 new fnc_enviarfatura_retornadados_documentosFuncao(pTransacao.getContext()).Executar(pFatura.grupodocumentoorigem
                                                                                                    , pFatura.empresadocumentoorigem
                                                                                                    , pFatura.filialdocumentoorigem
                                                                                                    , pFatura.unidadedocumentoorigem
                                                                                                    , pFatura.diferenciadornumerodocumentoorigem
                                                                                                    , pFatura.seriedocumentoorigem
                                                                                                    , pFatura.numerosequenciadocumentoorigem);

                foreach (fnc_enviarfatura_retornadados_documentos itensdocumentos in lstFnc_enviarfatura_retornadados_documentos)
                {
                    DT_ProcessaFaturaDadosItensDocFiscalRef DT_ProcessaFaturaDadosItensDocFiscalRef = new DT_ProcessaFaturaDadosItensDocFiscalRef();
                    DT_ProcessaFaturaDadosItensDocFiscalRef.modelo = itensdocumentos.modelo.ToString();
                    DT_ProcessaFaturaDadosItensDocFiscalRef.numero = itensdocumentos.numero;
                    DT_ProcessaFaturaDadosItensDocFiscalRef.serie = itensdocumentos.serie;
                    // As with the item date, dataEmissao is set only when the source has a value.
                    if (itensdocumentos.dataEmissao.HasValue)
                        DT_ProcessaFaturaDadosItensDocFiscalRef.dataEmissao = itensdocumentos.dataEmissao.Value;
                    DT_ProcessaFaturaDadosItensDocFiscalRef.chaveNFeCTe = itensdocumentos.chaveNFeCTe;

                    lstDT_ProcessaFaturaDadosItensDocFiscalRef.Add(DT_ProcessaFaturaDadosItensDocFiscalRef);
                }


                // When the query returns no documents, docFiscalRef becomes an empty array rather
                // than null.
                DT_ProcessaFaturaDadosItens.docFiscalRef = lstDT_ProcessaFaturaDadosItensDocFiscalRef.ToArray();
                lstItens.Add(DT_ProcessaFaturaDadosItens);
            }
            // The header is attached to the envelope only after all items are built; the result
            // goes back to EnviarFatura, which does the sending.
            DT_ProcessaFaturaDados.itens = lstItens.ToArray();
            pFatura_envio.dados = DT_ProcessaFaturaDados;

            return pFatura_envio;
        }
    }
}
