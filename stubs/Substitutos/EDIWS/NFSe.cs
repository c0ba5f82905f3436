// Substituto do serviço NFSe do EDIWS do fabricante (DrateVio/EDIWS/NFSe.asmx), que gera o XML do RPS, envia-o à
// prefeitura, processa o retorno (autorização da NFS-e), cancela, reimprime e gera o DANFSe. Aqui a prefeitura é a
// memória do processo: cada RPS fica guardado pela sua identificação (grupo, empresa, filial, unidade, diferenciador,
// série, número); o retorno autoriza a NFS-e com o próximo número da filial; o que nunca foi enviado é recusado.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Substitutos.EDIWS
{
    public class NFSe : IServico
    {
        private static readonly XNamespace Abrasf = "http://www.abrasf.org.br/nfse.xsd";

        private class Rps
        {
            public int Grupo, Empresa, Filial, Unidade, Diferenciador, Serie, Numero;
            public string Chave;
            public int Lote;
            public int NumeroNFSe;
            public string Cancelamento;

            public string Descricao => "RPS " + Chave + " (grupo " + Grupo + ", empresa " + Empresa + ", filial " + Filial + ")";
            public string CodigoVerificacao => Lote.ToString("X4") + NumeroNFSe.ToString("X4");
        }

        private readonly Dictionary<string, Rps> rps = new Dictionary<string, Rps>();
        private readonly Dictionary<string, int> numeracao = new Dictionary<string, int>();
        private readonly HashSet<long> importados = new HashSet<long>();
        private int lotes;

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/NFSe.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            lock (rps)
            {
                if (soap.Operacao == "ImportarXMLNFSeTerceiroMigrate")
                {
                    long id = long.Parse(p["pID"]);
                    string erro = id <= 0 ? "Id da fila de migração inválido: " + id
                        : !importados.Add(id) ? "O XML de NFS-e de terceiro da fila de migração nº " + id + " já foi importado." : null;
                    soap.Responder(pContexto, Retorno(erro == null, erro ?? "XML de NFS-e de terceiro da fila de migração nº " + id + " importado."));
                    return;
                }
                if (soap.Operacao == "BuscarRetornoDiretorio")
                {
                    int usuario = int.Parse(p["pCodigoUsuario"]);
                    var pendentes = rps.Values.Where(x => x.Grupo == int.Parse(p["pGrupo"]) && x.Empresa == int.Parse(p["pEmpresa"]) && x.Filial == int.Parse(p["pFilial"])
                        && x.Unidade == int.Parse(p["pUnidade"]) && x.Lote > 0 && x.NumeroNFSe == 0).ToList();
                    soap.ResponderConteudo(pContexto, pendentes.Select(x => soap.Elemento("RetornoNFSe", Retorno(true, Autorizar(x) + " (retorno lido pelo usuário " + usuario + ")."))).ToList());
                    return;
                }
                if (soap.Operacao == "PegarXmlEnvioPrefeituraPorChaveRPS")
                {
                    string chave = string.Join(".", p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pChaveRPS"]);
                    if (rps.ContainsKey(chave))
                    {
                        soap.ResponderConteudo(pContexto, XmlRps(rps[chave]).ToString(SaveOptions.DisableFormatting));
                    }
                    else
                    {
                        soap.Falhar(pContexto, "Nenhum RPS com a chave " + p["pChaveRPS"] + " no grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ", filial " + p["pFilial"] + ".");
                    }
                    return;
                }

                Rps documento;
                string invalido = Identificar(p, out documento);
                bool gerado = rps.ContainsKey(Chave(documento));
                if (gerado)
                {
                    documento = rps[Chave(documento)];
                }

                switch (soap.Operacao)
                {
                    case "PegarXmlEnvioPrefeitura":
                        if (invalido != null)
                        {
                            soap.Falhar(pContexto, invalido);
                            return;
                        }
                        rps[Chave(documento)] = documento;
                        soap.ResponderConteudo(pContexto, XmlRps(documento).ToString(SaveOptions.DisableFormatting));
                        return;
                    case "Enviar":
                        if (invalido == null && documento.Lote > 0)
                        {
                            invalido = documento.Descricao + " já foi enviado à prefeitura no lote " + documento.Lote + ".";
                        }
                        if (invalido != null)
                        {
                            soap.Responder(pContexto, Retorno(false, invalido));
                            return;
                        }
                        documento.Lote = ++lotes;
                        rps[Chave(documento)] = documento;
                        soap.Responder(pContexto, Retorno(true, documento.Descricao + " enviado à prefeitura no lote " + documento.Lote + "; aguardando o retorno."));
                        return;
                }

                string recusa = invalido ?? (documento.Lote == 0 ? documento.Descricao + " não foi enviado à prefeitura." : null);
                if (recusa == null && soap.Operacao != "ProcessarRetornoNFSe")
                {
                    recusa = documento.NumeroNFSe == 0 ? documento.Descricao + " ainda não tem NFS-e autorizada: processe o retorno do lote " + documento.Lote + "."
                        : documento.Cancelamento != null && soap.Operacao != "PegarXmlEnvioG2KA" ? "A NFS-e nº " + documento.NumeroNFSe + " do " + documento.Descricao + " está cancelada." : null;
                }
                if (recusa == null && soap.Operacao == "Cancelar" && p["pMotivo"].Trim().Length == 0)
                {
                    recusa = "Informe o motivo do cancelamento da NFS-e nº " + documento.NumeroNFSe + ".";
                }

                switch (soap.Operacao)
                {
                    case "GerarDANFSe":
                    case "PegarXmlEnvioG2KA":
                        if (recusa != null)
                        {
                            soap.Falhar(pContexto, recusa);
                        }
                        else if (soap.Operacao == "GerarDANFSe")
                        {
                            soap.ResponderConteudo(pContexto, Encoding.UTF8.GetBytes(Danfse(documento)));
                        }
                        else
                        {
                            soap.ResponderConteudo(pContexto, XmlNFSe(documento).ToString(SaveOptions.DisableFormatting));
                        }
                        return;
                    case "ProcessarRetornoNFSe":
                        soap.Responder(pContexto, recusa != null ? Retorno(false, recusa)
                            : documento.Cancelamento != null ? Retorno(true, "A NFS-e nº " + documento.NumeroNFSe + " do " + documento.Descricao + " foi cancelada: " + documento.Cancelamento, false)
                            : Retorno(true, Autorizar(documento) + "."));
                        return;
                    case "Cancelar":
                        if (recusa == null)
                        {
                            documento.Cancelamento = p["pMotivo"].Trim() + " (usuário " + p["pCodigoUsuario"] + ")";
                        }
                        soap.Responder(pContexto, Retorno(recusa == null, recusa ?? "NFS-e nº " + documento.NumeroNFSe + " do " + documento.Descricao + " cancelada na prefeitura: " + documento.Cancelamento + "."));
                        return;
                    case "Reimprimir":
                        soap.Responder(pContexto, Retorno(recusa == null, recusa ?? "DANFSe da NFS-e nº " + documento.NumeroNFSe + " do " + documento.Descricao + " enviado para reimpressão."));
                        return;
                    case "ExportarDANFSe":
                        soap.Responder(pContexto, Retorno(recusa == null, recusa ?? "DANFSe da NFS-e nº " + documento.NumeroNFSe + " exportado em NFS-e_" + documento.Chave + ".html."));
                        return;
                    default:
                        soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                        return;
                }
            }
        }

        /// <summary>
        /// Lê a identificação do RPS; devolve o motivo da recusa quando algum número é inválido.
        /// </summary>
        private static string Identificar(Dictionary<string, string> p, out Rps pRps)
        {
            pRps = new Rps
            {
                Grupo = int.Parse(p["pGrupo"]), Empresa = int.Parse(p["pEmpresa"]), Filial = int.Parse(p["pFilial"]), Unidade = int.Parse(p["pUnidade"]),
                Diferenciador = int.Parse(p["pDiferenciadorNumero"]), Serie = int.Parse(p["pSerie"]), Numero = (int)long.Parse(p["pNumero"])
            };
            pRps.Chave = string.Join("-", pRps.Unidade, pRps.Diferenciador, pRps.Serie, pRps.Numero);
            return pRps.Grupo <= 0 || pRps.Empresa <= 0 || pRps.Filial <= 0 || pRps.Numero <= 0 || pRps.Unidade < 0 || pRps.Diferenciador < 0 || pRps.Serie < 0
                ? "RPS inválido: grupo, empresa, filial e número devem ser positivos (" + string.Join(", ", p.Values) + ")." : null;
        }

        private static string Chave(Rps pRps)
        {
            return string.Join(".", pRps.Grupo, pRps.Empresa, pRps.Filial, pRps.Chave);
        }

        /// <summary>
        /// A prefeitura autoriza o RPS com o próximo número de NFS-e da filial.
        /// </summary>
        private string Autorizar(Rps pRps)
        {
            if (pRps.NumeroNFSe == 0)
            {
                string filial = string.Join(".", pRps.Grupo, pRps.Empresa, pRps.Filial);
                numeracao[filial] = (numeracao.ContainsKey(filial) ? numeracao[filial] : 0) + 1;
                pRps.NumeroNFSe = numeracao[filial];
            }
            return "NFS-e nº " + pRps.NumeroNFSe + " autorizada para o " + pRps.Descricao + ", código de verificação " + pRps.CodigoVerificacao;
        }

        private static Tuple<string, object>[] Retorno(bool pProcessado, string pMensagem, bool pNFSeOk = true)
        {
            return new[]
            {
                Tuple.Create("SituacaoProcessamento", (object)(pProcessado ? "0" : "2")),
                Tuple.Create("Mensagem", (object)pMensagem),
                Tuple.Create("SituacaoNFSe", (object)(pProcessado && pNFSeOk ? "OK" : "2"))
            };
        }

        private static XElement XmlRps(Rps pRps)
        {
            return new XElement(Abrasf + "Rps", new XElement(Abrasf + "InfRps", new XAttribute("Id", "RPS" + pRps.Chave),
                new XElement(Abrasf + "IdentificacaoRps", new XElement(Abrasf + "Numero", pRps.Numero), new XElement(Abrasf + "Serie", pRps.Serie), new XElement(Abrasf + "Tipo", 1)),
                new XElement(Abrasf + "Prestador", new XElement(Abrasf + "Grupo", pRps.Grupo), new XElement(Abrasf + "Empresa", pRps.Empresa),
                    new XElement(Abrasf + "Filial", pRps.Filial), new XElement(Abrasf + "Unidade", pRps.Unidade))));
        }

        private static XElement XmlNFSe(Rps pRps)
        {
            return new XElement(Abrasf + "CompNfse",
                new XElement(Abrasf + "Nfse", new XElement(Abrasf + "InfNfse", new XElement(Abrasf + "Numero", pRps.NumeroNFSe),
                    new XElement(Abrasf + "CodigoVerificacao", pRps.CodigoVerificacao), XmlRps(pRps))),
                pRps.Cancelamento == null ? null : new XElement(Abrasf + "NfseCancelamento", new XElement(Abrasf + "Motivo", pRps.Cancelamento)));
        }

        private static string Danfse(Rps pRps)
        {
            return "<html><body><h1>DANFSe - NFS-e nº " + pRps.NumeroNFSe + "</h1><p>Código de verificação: " + pRps.CodigoVerificacao + "</p><p>"
                + WebUtility.HtmlEncode(pRps.Descricao) + ", série " + pRps.Serie + ", número " + pRps.Numero + "</p></body></html>";
        }
    }
}
