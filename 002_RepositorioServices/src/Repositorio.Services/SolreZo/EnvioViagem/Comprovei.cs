/*
 * Sends one trip to an external route platform and records the protocol number the platform
 * returns. EnviarViagem picks a prod/ or dev/ URL suffix and has Exportacao validate the token. It
 * then builds the request with MontarEnvio, which draws on database functions, a risk-manager
 * configuration row, JSON columns and GerarPontoParada. Exportacao posts the request, and
 * ProcessarRetornoEnvio reads the reply. That method either throws on the first platform error it
 * finds or saves the protocol on the integracaoviagem record. Failures inside EnviarViagem's try
 * block come back as a RetornoWS with erro set instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using System.Web.Script.Serialization;
using System.Globalization;
using Repositorio.DAL.Funcoes;
using System.Linq;

namespace Repositorio.Services.SolreZo.EnvioViagem
{
    /// <summary>
    /// One instance holds the logger and event-log settings, and every call to EnviarViagem reuses
    /// them.
    /// </summary>
    public class Comprovei
    {
        /// <summary>
        /// Passed, together with EventoWindowsFonte, to each Exportacao that EnviarViagem creates.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Used by EnviarViagem and ProcessarRetornoEnvio for debug and error entries.
        /// </summary>
        private Maintenance.LogIncluir log;

        public Comprovei(Maintenance.LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            log = plog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
        }

        /// <summary>
        /// Returns erro=false with "Sucesso" only after token validation, request building, the web
        /// service call and response processing have all completed without throwing. Otherwise it
        /// returns erro=true with the exception details.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.RetornoWS EnviarViagem(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl,
            Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Ambiente pAmbiente, integracaoviagem pIntegracaoViagem)
        {
            Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.RetornoWS lRetorno = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.RetornoWS();

            try
            {
                // Both suffixes always hold the same value and are appended directly to pUrl, so
                // pUrl must end with a separator. For example, a base of "X/" in PRODUCAO gives
                // "X/prod/".
                string lSufixoUrlHor = "";
                string lSufixoUrlHosKmConsulta = "";
                string sMetodoInclusaoCarga = "solicitacao_inclusao_carga";
                string sMetodoAutenticao = "autenticacao-grs";

                // A new Exportacao is created on every call; it performs the token validation and
                // the HTTP exchange.
                Exportacao serExportacao = new Exportacao(null, EventoWindowsLog, EventoWindowsFonte);
                if (pAmbiente == Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Ambiente.PRODUCAO)
                {
                    lSufixoUrlHor = "prod/";
                    lSufixoUrlHosKmConsulta = "prod/";
                }
                else
                {
                    lSufixoUrlHor = "dev/";
                    lSufixoUrlHosKmConsulta = "dev/";
                }

                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".EnviarViagem",
                                    "Validando token: URL: " + pUrl + lSufixoUrlHosKmConsulta + "; Método: " + sMetodoAutenticao,
                                    null, 998, pCadastroIntegracao.id, 35);
                // Validation runs before MontarEnvio, which copies pCadastroIntegracao.token into
                // the payload, so the payload carries the token as it stands after this call.
                serExportacao.ValidarToken(pTransacao, pCadastroIntegracao, pUrl + lSufixoUrlHosKmConsulta, sMetodoAutenticao);

                Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.EnvEnvioViagem lEnvio = MontarEnvio(pTransacao, pCadastroIntegracao, pIntegracaoViagem);

                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".EnviarViagem",
                                    "Buscando ocorrências Comprovei: URL: " + pUrl + lSufixoUrlHor + "; Método: " + sMetodoInclusaoCarga,
                                    null, 998, pCadastroIntegracao.id, 35);
                // The result carries erro, mensagem, jsonEnvio and jsonRetorno, and
                // ProcessarRetornoEnvio reads all of them.
                Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.RetConsumoWS lConsumoWS =
                    serExportacao.ConsumirWebService(lEnvio, pUrl + lSufixoUrlHor, sMetodoInclusaoCarga,
                        pCadastroIntegracao);

                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".EnviarViagem",
                           "Processando retorno ",
                           null, 998, pCadastroIntegracao.id, 35);

                // This call throws on any platform-reported problem, so the success flags below
                // are set only after the protocol has been stored.
                ProcessarRetornoEnvio(pTransacao, pCadastroIntegracao, lConsumoWS, pIntegracaoViagem);

                lRetorno.erro = false;
                lRetorno.mensagem = "Sucesso";
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".EnviarViagem", ex.Message, null, 998, pCadastroIntegracao.id, 35);

                // Null parts become empty strings, so the formatted message always has all three
                // labelled sections.
                string strMensagem = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                lRetorno.erro = true;
                lRetorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", strMensagem, strInnerException, strStackTrace);

                return lRetorno;
            }

            return lRetorno;
        }

        /// <summary>
        /// Builds the request payload and throws plain Exceptions when a precondition fails: no
        /// user or password in the integration settings, no trip data returned, or no platform
        /// configuration row. The caller turns these exceptions into its error result.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.EnvEnvioViagem MontarEnvio(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, integracaoviagem pIntegracaoViagem)
        {
            fnc_envioviagem_retornadados dadosViagem = null;
            Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.EnvEnvioViagem lEnvio = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.EnvEnvioViagem();

            if (string.IsNullOrEmpty(pCadastroIntegracao.usuario))
            {
                throw new Exception("Usuario não informado nas configurações da integração");
            }

            if (string.IsNullOrEmpty(pCadastroIntegracao.senha))
            {
                throw new Exception("Senha não informado nas configurações da integração");
            }

            fnc_envioviagem_retornadadosFuncao lFuncao = new fnc_envioviagem_retornadadosFuncao(pTransacao.getContext());
            // Trip data is keyed by group, company, number discriminator, number and document type
            // from the integration record.
            dadosViagem = lFuncao.Executar(pIntegracaoViagem.grupo, pIntegracaoViagem.empresa, pIntegracaoViagem.diferenciadornumero, (long)pIntegracaoViagem.numero, pIntegracaoViagem.tipodocumento);

            if (dadosViagem == null)
            {
                throw new Exception("Dados do transporte" + pIntegracaoViagem.grupo + "/" + pIntegracaoViagem.empresa + "/" + pIntegracaoViagem.diferenciadornumero + "/" + pIntegracaoViagem.numero + " não foram retornados");
            }

            GerenciadoraRisco_Configuracao gerenciadoraRisco = null;

            gerenciadoraRisco_ConfiguracaoRepositorio lRepositorio = new gerenciadoraRisco_ConfiguracaoRepositorio(pTransacao.getContext());
            // The configuration row is looked up with fixed key values rather than the trip's own
            // group and company. Only the first match is used.
            gerenciadoraRisco = lRepositorio.Get(x => x.grupo == 1 && x.empresa == 1 && x.idgerenciadorarisco == 12).FirstOrDefault();

            if (gerenciadoraRisco == null)
            {
                throw new Exception("Configurações da plataforma não encontrada");
            }

            CultureInfo cultura = new CultureInfo("pt-BR");

            // The requester id comes from the configuration row, while the token, client document,
            // user and password come from the integration settings.
            lEnvio.solicitante_id = gerenciadoraRisco.usuariogerenciadorarisco;
            lEnvio.solicitante_token = pCadastroIntegracao.token;
            lEnvio.fornecedor_id = 8;
            lEnvio.cliente_documento = pCadastroIntegracao.cnpj;
            // Fields set to null here are sent without a value.
            lEnvio.cliente_id = null;
            lEnvio.usuario = pCadastroIntegracao.usuario;
            lEnvio.senha = pCadastroIntegracao.senha;
            lEnvio.numero_viagem = dadosViagem.numero.ToString();
            lEnvio.tipo_operacao = null;
            lEnvio.observacoes = dadosViagem.observacao;
            // No culture is passed, so the "/" in the format becomes the current thread culture's
            // date separator. The driver's licence date further down uses yyyyMMdd instead.
            lEnvio.data_previsao_inicio = dadosViagem.dtprevisaosaida.ToString("dd/MM/yyyy");
            lEnvio.data_previsao_fim = dadosViagem.dtprevisaochegada.ToString("dd/MM/yyyy");
            lEnvio.transportador = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Transportador();
            lEnvio.transportador.pais_origem = null;
            // The carrier's identifying document is the branch CNPJ from the trip data, but its
            // code is the integration CNPJ, the same value sent as cliente_documento.
            lEnvio.transportador.documento_identificador = dadosViagem.filial_cnpj;
            lEnvio.transportador.nome = dadosViagem.empresa_nome;
            lEnvio.transportador.codigo = pCadastroIntegracao.cnpj;

            // Exactly one driver is sent, and the driver's document doubles as the driver's user.
            lEnvio.condutor = new List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Condutor>();

            Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Condutor lCondutor = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Condutor();
            lCondutor.documento_identificador = dadosViagem.motorista_cnpjcpf;
            lCondutor.nome = dadosViagem.motorista_razaosocial;
            lCondutor.usuario = dadosViagem.motorista_cnpjcpf;
            lCondutor.cnh = dadosViagem.motorista_carteirahabilitacao;
            lCondutor.vencimento = dadosViagem.motorista_dtvencimentocarteirahabilitacao.ToString("yyyyMMdd");
            lEnvio.condutor.Add(lCondutor);

            lEnvio.tracionador = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Tracionador();
            lEnvio.tracionador.identificador = dadosViagem.placa;

            // Origins and destinations are stored as JSON arrays. Only the first entry of each is
            // sent, and a null or empty column leaves origem or destino null.
            lEnvio.origem = GerarDadosOrigens(dadosViagem.origens).FirstOrDefault();
            lEnvio.destino = GerarDadosDestinos(dadosViagem.destinos).FirstOrDefault();

            lEnvio.ponto_parada = GerarPontoParada(pTransacao, pIntegracaoViagem);
            return lEnvio;
        }

        /// <summary>
        /// Returns an empty list for a null or empty string. Otherwise it deserializes a JSON
        /// array; malformed JSON makes the serializer throw, and EnviarViagem reports that as an
        /// error.
        /// </summary>
        private List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Origem> GerarDadosOrigens(string pDadosOrigens)
        {
            List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Origem> origens = new List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Origem>();

            if (string.IsNullOrEmpty(pDadosOrigens)) { return origens; }

            JavaScriptSerializer lSerializer = new JavaScriptSerializer();
            origens = lSerializer.Deserialize<List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Origem>>(pDadosOrigens);
            return origens;
        }

        /// <summary>
        /// Same contract as GerarDadosOrigens, for destination entries.
        /// </summary>
        private List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Destino> GerarDadosDestinos(string pDadosDestinos)
        {
            List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Destino> destinos = new List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Destino>();

            if (string.IsNullOrEmpty(pDadosDestinos)) { return destinos; }

            JavaScriptSerializer lSerializer = new JavaScriptSerializer();
            destinos = lSerializer.Deserialize<List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Destino>>(pDadosDestinos);
            return destinos;
        }

        /// <summary>
        /// Turns the item JSON stored on each document row into the items list. A null or empty
        /// string yields an empty list.
        /// </summary>
        private List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Item> GerarItensDocumento(string pItens)
        {
            List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Item> itens = new List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Item>();

            if (string.IsNullOrEmpty(pItens)) { return itens; }

            JavaScriptSerializer lSerializer = new JavaScriptSerializer();
            itens = lSerializer.Deserialize<List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Item>>(pItens);
            return itens;
        }

        /// <summary>
        /// Produces one stop per document row returned by the database function, in that order,
        /// each holding a single document. Stops are numbered from 1, so three rows give sequences
        /// 1, 2 and 3, all of type "C".
        /// </summary>
        public List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.PontoParada> GerarPontoParada(Transacao pTransacao, integracaoviagem pIntegracaoViagem)
        {
            List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.PontoParada> pontosParada = new List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.PontoParada>();

            using (fnc_envioviagem_retornadados_documentosFuncao lFuncao = new fnc_envioviagem_retornadados_documentosFuncao(pTransacao.getContext()))
            {
                int contador = 0;
                foreach (fnc_envioviagem_retornadados_documentos item in lFuncao.Executar(pIntegracaoViagem.grupo, pIntegracaoViagem.empresa, pIntegracaoViagem.diferenciadornumero, (long)pIntegracaoViagem.numero, pIntegracaoViagem.tipodocumento))
                {
                    contador++;

                    Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.PontoParada ponto = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.PontoParada();
                    ponto.sequencia = contador;
                    ponto.tipo = "C";

                    cadastro cadastroCliente = null;

                    // A repository is opened for every row to find the client whose codigo equals
                    // the row's client code. When no client matches, ponto.cliente stays null and
                    // the stop is still added.
                    using (cadastroRepositorio repositorio = new cadastroRepositorio(pTransacao.getContext()))
                    {
                        cadastroCliente = repositorio.Get(x => x.codigo == item.cnpjcpfcodigoclientecoletaentrega).FirstOrDefault();
                        if (cadastroCliente != null)
                        {
                            ponto.cliente = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Cliente();
                            // The client code must be numeric, or long.Parse throws a
                            // FormatException that aborts the whole send.
                            ponto.cliente.codigo = long.Parse(cadastroCliente.codigo);
                            ponto.cliente.telefone = cadastroCliente.fone;
                            ponto.cliente.email = cadastroCliente.email;
                            ponto.cliente.razao = cadastroCliente.razaosocial;
                            ponto.cliente.endereco = cadastroCliente.endereco;
                            ponto.cliente.bairro = cadastroCliente.bairro;
                            ponto.cliente.cidade = cadastroCliente.cidade;
                            ponto.cliente.pais = cadastroCliente.pais;
                            ponto.cliente.cep = cadastroCliente.cep == null ? null : cadastroCliente.cep.ToString();
                            // The coordinate text follows the current culture, so any comma is
                            // replaced with a dot. Under a comma-decimal culture, -23,5 becomes
                            // "-23.5".
                            ponto.cliente.latitude = cadastroCliente.latitude == null ? null : cadastroCliente.latitude.ToString().Replace(",", ".");
                            ponto.cliente.longitude = cadastroCliente.longitude == null ? null : cadastroCliente.longitude.ToString().Replace(",", ".");
                            ponto.cliente.regiao = null;
                        }
                    }

                    Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Documento doc = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Documento();
                    doc.chave_documento = item.conhecimento_chaveacesso;
                    doc.tipo_documento = item.tipodocumento_identificacaolivrofiscal;
                    // Series and number are sent as text, formatted with the current culture's
                    // default.
                    doc.serie_documento = item.conhecimento_serie.ToString();
                    doc.numero_documento = item.conhecimento_numero.ToString();
                    doc.cnpj = item.conhecimento_destinatario;
                    doc.cnpj_emissor = item.cnpjcpfcodigoemissordocumento;
                    doc.cnpj_transportador = item.cnpj_transportador;
                    doc.data_sla = null;
                    doc.dias_uteis = null;
                    doc.pedido_interno = item.identificador_documento;
                    doc.pedido_cliente = null;
                    // A missing emission date sends null; otherwise the date is sent as yyyyMMdd.
                    doc.data_pedido = item.conhecimento_dtemissao == null ? null : item.conhecimento_dtemissao.Value.ToString("yyyyMMdd");
                    doc.itens = GerarItensDocumento(item.itens);

                    ponto.documento = new List<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Documento>();
                    ponto.documento.Add(doc);

                    pontosParada.Add(ponto);
                }
            }

            return pontosParada;
        }

        /// <summary>
        /// Masks the password first and then the token, replacing every occurrence with asterisks.
        /// The request JSON can then be embedded in exception messages. Null or empty input is
        /// returned unchanged.
        /// </summary>
        private string OcultarCredenciais(string pJson, cadastrointegracao pCadastroIntegracao)
        {
            if (string.IsNullOrEmpty(pJson)) { return pJson; }
            if (!string.IsNullOrEmpty(pCadastroIntegracao.senha)) { pJson = pJson.Replace(pCadastroIntegracao.senha, "********"); }
            if (!string.IsNullOrEmpty(pCadastroIntegracao.token)) { pJson = pJson.Replace(pCadastroIntegracao.token, "********"); }
            return pJson;
        }

        /// <summary>
        /// Checks the platform reply in a fixed order: errormsg, erro, stepError, error, the
        /// retorno warnings, the erros list, and finally a route response without a protocol. The
        /// first problem found throws with the masked request JSON attached. When no check throws,
        /// the protocol is saved as the trip's external id.
        /// </summary>
        private void ProcessarRetornoEnvio(Transacao pTransacao, Repositorio.Entidades.Repositorios.cadastrointegracao pCadastroIntegracao,
            Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.RetConsumoWS pRetornoWS, integracaoviagem pIntegracaoViagem)
        {
            Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.RetEnvioViagem lRetPlataforma = new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.RetEnvioViagem();
            
            if (pRetornoWS.erro == false)
            {
                JavaScriptSerializer lSerializer = new JavaScriptSerializer();
                // Deserialization happens only when the call itself reported success.
                lRetPlataforma = lSerializer.Deserialize<Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.RetEnvioViagem>(pRetornoWS.jsonRetorno);

                string lJsonEnvio = OcultarCredenciais(pRetornoWS.jsonEnvio, pCadastroIntegracao);

                if (lRetPlataforma.body.errormsg != null)
                {
                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + lRetPlataforma.body.errormsg.msg + " - Complemento: " + lRetPlataforma.body.errormsg.reason + "; Json Envio: " + lJsonEnvio);
                }

                if (!string.IsNullOrEmpty(lRetPlataforma.body.erro))
                {
                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + lRetPlataforma.body.erro + "; Json Envio: " + lJsonEnvio);
                }

                if (!string.IsNullOrEmpty(lRetPlataforma.body.stepError))
                {
                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + lRetPlataforma.body.stepError + "; Json Envio: " + lJsonEnvio);
                }

                if (!string.IsNullOrEmpty(lRetPlataforma.body.error))
                {
                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + lRetPlataforma.body.error + "; Json Envio: " + lJsonEnvio);
                }

                // Warnings are joined into one message, so warnings "a" and "b" give " - a - b".
                // Any warning at all aborts the send.
                if (lRetPlataforma.body.retorno != null && lRetPlataforma.body.retorno.Count > 0)
                {
                    string _msg = "";
                    foreach (Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.Retorno item in lRetPlataforma.body.retorno)
                    {
                        _msg = _msg + " - " + item.aviso;
                    }

                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + _msg + "; Json Envio: " + lJsonEnvio);
                }

                if (lRetPlataforma.body.erros != null && lRetPlataforma.body.erros.Count > 0)
                {
                    string _msg = "";
                    foreach (string item in lRetPlataforma.body.erros)
                    {
                        _msg = _msg + " - " + item;
                    }

                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + _msg + "; Json Envio: " + lJsonEnvio);
                }

                // Throws only when a route response is present but its protocol is empty, and uses
                // the response's status as the message.
                if (lRetPlataforma.body.Body.uploadrouteresponse != null && string.IsNullOrEmpty(lRetPlataforma.body.Body.uploadrouteresponse.protocolo))
                {
                    throw new System.Exception("Processo Abortado (Plataforma): Mensagem: " + lRetPlataforma.body.Body.uploadrouteresponse.status + "; Json Envio: " + lJsonEnvio);
                }

                try
                {
                    using (integracaoviagemRepositorio repositorio = new integracaoviagemRepositorio(pTransacao.getContext()))
                    {
                        // The returned protocol is written onto the caller's integracaoviagem
                        // object before Atualizar and SaveAll persist it.
                        pIntegracaoViagem.idviagemexterno = lRetPlataforma.body.Body.uploadrouteresponse.protocolo;
                        repositorio.Atualizar(pIntegracaoViagem);

                        repositorio.SaveAll();
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged under the EnviarViagem name and rethrown, so
                    // EnviarViagem's catch logs it a second time and returns it as erro=true.
                    log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".EnviarViagem", ex.Message, null, 998, pCadastroIntegracao.id, 35);
                    throw;
                }
            }
            else
            {
                // When the web service call itself reported an error, nothing is deserialized, and
                // the call's own message is carried into the exception.
                throw new System.Exception("Ocorreu erro ao deserializar o json de retorno do webservice na classe RetEnvioViagem. Mensagem: " + pRetornoWS.mensagem);
            }
        }

    }
}
