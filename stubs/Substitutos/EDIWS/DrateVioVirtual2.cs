// Substituto do serviço DrateVioVirtual2 do EDIWS do fabricante (DrateVio/EDIWS/DrateVioVirtual2.asmx), que transmite à SEFAZ
// os documentos eletrônicos que o SolreZo não transmite direto (lotes, eventos, cancelamentos, inutilizações, consultas e
// downloads de NF-e). Aqui cada resposta vem da requisição: a chave do web service, as chaves de acesso (dígito verificador),
// as UF e as justificativas são conferidas; lotes, recibos, cancelamentos, inutilizações e o NSU dos downloads ficam guardados
// e as chamadas seguintes são respondidas por eles.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.EDIWS
{
    public class DrateVioVirtual2 : IServico
    {
        /// <summary>
        /// Lots, receipts, cancellations, inutilizations and NSU counters live only in these static
        /// dictionaries, so every instance shares them and they are lost when the process ends,
        /// unlike the real service, whose records persist.
        /// </summary>
        private static readonly ConcurrentDictionary<string, long> Lotes = new ConcurrentDictionary<string, long>();
        private static readonly ConcurrentDictionary<long, string> Recibos = new ConcurrentDictionary<long, string>();
        private static readonly ConcurrentDictionary<string, bool> Cancelados = new ConcurrentDictionary<string, bool>();
        private static readonly ConcurrentDictionary<string, bool> Inutilizados = new ConcurrentDictionary<string, bool>();
        private static readonly ConcurrentDictionary<string, int> NSU = new ConcurrentDictionary<string, int>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/DrateVioVirtual2.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string chave = p.ContainsKey("pChaveAcessoDocumento") ? p["pChaveAcessoDocumento"] : p.ContainsKey("pChaveAcesso") ? p["pChaveAcesso"] : null;
            string erro = p.ContainsKey("pChaveAcessoWS") && string.IsNullOrWhiteSpace(p["pChaveAcessoWS"]) ? "Chave de acesso ao web service não informada." : null;

            switch (soap.Operacao)
            {
                case "Versao":
                    // Answers with this stub's own assembly version, not with the version of the
                    // real service.
                    soap.ResponderConteudo(pContexto, "DrateVioVirtual2 " + typeof(DrateVioVirtual2).Assembly.GetName().Version);
                    return;
                case "ExportXml":
                case "ExportXmlCancelamento":
                case "ConsultarDocumentoEletronico":
                case "ConsultarDocumentoEletronicoTerceiro":
                    erro = erro ?? Conferir.Chave(chave);
                    if (soap.Operacao == "ExportXmlCancelamento" && erro == null && !Cancelados.Keys.Any(x => x.EndsWith("|" + chave.Substring(25, 9).TrimStart('0'))))
                    {
                        erro = "Documento " + chave + " não cancelado.";
                    }
                    var documento = Documento(soap.Operacao, chave, erro);
                    soap.ResponderConteudo(pContexto, soap.Operacao.StartsWith("Export") ? (object)documento.ToString(SaveOptions.DisableFormatting) : documento);
                    return;
                case "ExportXmlDynamic":
                    DateTime emissao;
                    erro = DateTime.TryParse(p["pDtEmissao"], out emissao) ? null : "Data de emissão inválida: " + p["pDtEmissao"];
                    soap.ResponderConteudo(pContexto, new XElement("documento", new XAttribute("finalidade", p["pFinalidade"]), new XAttribute("tipo", p["pTipoDocumento"]),
                        erro != null ? new XAttribute("erro", erro) : null, p.Where(x => x.Key != "pFinalidade" && x.Key != "pTipoDocumento").Select(x => new XElement(x.Key.Substring(1), x.Value)))
                        .ToString(SaveOptions.DisableFormatting));
                    return;
                case "EnviarLoteDocumentoEletronicoLote":
                case "EnviarEventoCCe":
                    string uf = p.ContainsKey("pUF") ? p["pUF"] : p["pUf"];
                    string tipo = p.ContainsKey("pTipoDocumento") ? p["pTipoDocumento"] : "143";
                    string lote = string.Join("|", p["pGrupo"], p["pEmpresa"], uf, tipo, p["pNumeroLote"]);
                    erro = erro ?? (Conferir.UFs.Contains(uf) ? null : "UF inválida: " + uf) ?? (long.Parse(p["pNumeroLote"]) > 0 ? null : "Número do lote inválido.");
                    long recibo = 0;
                    if (erro == null)
                    {
                        recibo = long.Parse((Array.IndexOf(Conferir.UFs, uf) + 11).ToString() + p["pNumeroLote"].PadLeft(13, '0'));
                        if (!Lotes.TryAdd(lote, recibo))
                        {
                            erro = "Lote " + p["pNumeroLote"] + " já transmitido, recibo " + Lotes[lote] + ".";
                        }
                        Recibos[recibo] = lote;
                    }
                    ResponderLote(soap, pContexto, tipo, p["pGrupo"], p["pEmpresa"], uf, p["pNumeroLote"], erro, "Lote " + p["pNumeroLote"] + " recebido, recibo " + recibo + ".");
                    return;
                // Any receipt stored here is reported as processed (situation 1) without checking
                // the documents of the lot, unlike SEFAZ, which can reject them.
                case "RetornoRecepcaoDocumentoEletronicoLote":
                    string recebido = null;
                    erro = erro ?? (Recibos.TryGetValue(long.Parse(p["pNumeroRecibo"]), out recebido) ? null : "Recibo " + p["pNumeroRecibo"] + " não encontrado.");
                    var partes = (recebido ?? "|||" + p["pTipoDocumento"] + "|0").Split('|');
                    ResponderLote(soap, pContexto, p["pTipoDocumento"], p["pGrupo"], p["pEmpresa"], partes[2], partes[4], erro, "Lote " + partes[4] + " processado (recibo " + p["pNumeroRecibo"] + ").");
                    return;
                case "CancelamentoDocumentoEletronico":
                    string documentoCancelado = string.Join("|", p["pTipoDocumento"], p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pUnidade"], p["pCnpjCpfCodigo"], p["pDiferenciadorNumero"], p["pSerie"], p["pNumeroSequencia"]);
                    erro = erro ?? Justificativa(p["pJustificativa"]) ?? (Cancelados.TryAdd(documentoCancelado, true) ? null : "Documento " + p["pNumeroSequencia"] + " já cancelado.");
                    ResponderSimples(soap, pContexto, erro, "Cancelamento do documento " + p["pNumeroSequencia"] + " série " + p["pSerie"] + " homologado.");
                    return;
                case "InutilizarDocumento":
                    erro = erro ?? Conferir.Chave(chave) ?? Justificativa(p["pJustificativa"]) ?? (Inutilizados.TryAdd(chave, true) ? null : "Documento " + chave + " já inutilizado.");
                    ResponderSimples(soap, pContexto, erro, "Inutilização do número " + (chave == null || chave.Length < 34 ? "" : chave.Substring(25, 9).TrimStart('0')) + " homologada.");
                    return;
                case "InutilizarFaixa":
                    int inicial = int.Parse(p["pNumeroInicial"]), final = int.Parse(p["pNumeroFinal"]);
                    erro = erro ?? (inicial > 0 && inicial <= final ? null : "Faixa inválida: " + inicial + " a " + final + ".") ?? Justificativa(p["pJustificativa"]);
                    if (erro == null)
                    {
                        var numeros = Enumerable.Range(inicial, final - inicial + 1).Select(x => string.Join("|", p["pTipoDocumento"], p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pSerie"], p["pAno"], x)).ToList();
                        erro = numeros.FirstOrDefault(x => !Inutilizados.TryAdd(x, true)) == null ? null : "Faixa com número já inutilizado.";
                    }
                    ResponderSimples(soap, pContexto, erro, "Inutilização dos números " + inicial + " a " + final + " da série " + p["pSerie"] + "/" + p["pAno"] + " homologada.");
                    return;
                case "InutilizarLote":
                    string loteInutilizado = string.Join("|", p["pGrupo"], p["pEmpresa"], p["pUF"], p["pTipoDocumento"], p["pNumeroLote"]);
                    erro = erro ?? (Conferir.UFs.Contains(p["pUF"]) ? null : "UF inválida: " + p["pUF"]) ?? Justificativa(p["pJustificativa"])
                        ?? (Inutilizados.TryAdd(loteInutilizado, true) ? null : "Lote " + p["pNumeroLote"] + " já inutilizado.");
                    soap.ResponderConteudo(pContexto, new XElement(soap.Namespace + "RetornoDrateVioVirtual2Simples",
                        Simples(soap, erro, "Números do lote " + p["pNumeroLote"] + " inutilizados.")));
                    return;
                // Without an error this always answers 107, so the service is never reported as
                // stopped, unlike SEFAZ, which can also answer that the service is paralysed.
                case "ConsultarStatusServico":
                case "ConsultarStatusServicoVirtualContigencia":
                    string contingencia = p.ContainsKey("pServicoVirtualContingencia") ? p["pServicoVirtualContingencia"] : null;
                    erro = erro ?? (contingencia == null || new[] { "SVC-AN", "SVC-RS", "SVC-SP" }.Contains(contingencia) ? null : "Serviço virtual de contingência inválido: " + contingencia);
                    ResponderSimples(soap, pContexto, erro, "107 - Serviço em Operação" + (contingencia == null ? "" : " (" + contingencia + ")") + ", documento tipo " + p["pTipoDocumento"] + ".");
                    return;
                case "SincronizarDocumentoEletronico":
                case "SincronizarEventos":
                    erro = erro ?? Conferir.Chave(chave);
                    ResponderSimples(soap, pContexto, erro, (soap.Operacao == "SincronizarEventos" ? "Eventos do documento " + chave + " sincronizados" : "Documento " + chave + " sincronizado")
                        + (chave != null && Cancelados.Keys.Any(x => x.EndsWith("|" + chave.Substring(25, 9).TrimStart('0'))) ? " (cancelado)." : "."));
                    return;
                // No documents are returned: each successful call only increments a counter per
                // group, company and branch and reports it as the last NSU.
                case "ConsultarNFeDestinatario":
                case "DownloadNFeDestinatario":
                case "DownloadNFeDestinatarioSeq":
                case "DownloadNFeDistribuicaoDFe":
                    if (soap.Operacao == "DownloadNFeDistribuicaoDFe")
                    {
                        erro = Conferir.Chave(chave);
                    }
                    else if (soap.Operacao == "DownloadNFeDestinatarioSeq" && int.Parse(p["pSequencia"]) <= 0)
                    {
                        erro = "Sequência inválida: " + p["pSequencia"];
                    }
                    int nsu = erro == null ? NSU.AddOrUpdate(p["pGrupo"] + "|" + p["pEmpresa"] + "|" + p["pFilial"], 1, (x, y) => y + 1) : 0;
                    ResponderSimples(soap, pContexto, erro, (chave != null ? "NF-e " + chave + " baixada" : "Consulta das NF-e destinadas realizada") + ", último NSU " + nsu + ".");
                    return;
                default:
                    soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                    return;
            }
        }

        /// <summary>
        /// Situação do documento pela chave: modelo, série, número, emitente e UF; cancelado quando foi cancelado aqui.
        /// </summary>
        private static XElement Documento(string pOperacao, string pChave, string pErro)
        {
            if (pErro != null)
            {
                return new XElement("retConsultaDocumento", new XElement("cStat", 217), new XElement("xMotivo", pErro));
            }
            // Any key that passes the check-digit test is reported as authorised (100) even if it
            // was never sent here, unlike SEFAZ, which answers that the document is not in its
            // database.
            bool cancelado = Cancelados.Keys.Any(x => x.EndsWith("|" + pChave.Substring(25, 9).TrimStart('0')));
            return new XElement("retConsultaDocumento", new XAttribute("operacao", pOperacao), new XElement("chave", pChave),
                new XElement("modelo", pChave.Substring(20, 2)), new XElement("serie", int.Parse(pChave.Substring(22, 3))), new XElement("numero", int.Parse(pChave.Substring(25, 9))),
                new XElement("emitente", pChave.Substring(6, 14)), new XElement("cUF", pChave.Substring(0, 2)),
                new XElement("cStat", cancelado ? 101 : 100), new XElement("xMotivo", cancelado ? "Cancelamento homologado" : "Autorizado o uso"));
        }

        private static string Justificativa(string pJustificativa)
        {
            return (pJustificativa ?? "").Trim().Length >= 15 ? null : "Justificativa deve ter no mínimo 15 caracteres.";
        }

        private static XElement[] Simples(Soap pSoap, string pErro, string pMensagem)
        {
            return new[] { new XElement(pSoap.Namespace + "CodigoRetorno", pErro == null ? "true" : "false"), new XElement(pSoap.Namespace + "DescricaoRetorno", pErro ?? pMensagem) };
        }

        private static void ResponderSimples(Soap pSoap, HttpListenerContext pContexto, string pErro, string pMensagem)
        {
            pSoap.ResponderConteudo(pContexto, Simples(pSoap, pErro, pMensagem));
        }

        private static void ResponderLote(Soap pSoap, HttpListenerContext pContexto, string pTipo, string pGrupo, string pEmpresa, string pUF, string pLote, string pErro, string pMensagem)
        {
            pSoap.Responder(pContexto, Tuple.Create("TipoDocumento", (object)pTipo), Tuple.Create("Grupo", (object)pGrupo), Tuple.Create("Empresa", (object)pEmpresa),
                Tuple.Create("UF", (object)pUF), Tuple.Create("NumeroLote", (object)pLote), Tuple.Create("SituacaoProcessamento", (object)(pErro == null ? "1" : "2")),
                Tuple.Create("Mensagem", (object)(pErro ?? pMensagem)));
        }
    }
}
