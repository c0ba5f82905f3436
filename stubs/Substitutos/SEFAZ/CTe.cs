// Substituto dos web services do CT-e 4.00 da SEFAZ (SOAP 1.2): recepção síncrona (CTeRecepcaoSincV4), status do serviço
// (CTeStatusServicoV4), consulta do protocolo (CTeConsultaV4) e eventos (CTeRecepcaoEventoV4). Lê o XML assinado que recebe,
// confere a assinatura, a chave de acesso e os campos que a compõem, e autoriza ou rejeita pelo conteúdo; guarda os CT-e
// autorizados e os eventos registrados para as consultas e os eventos seguintes.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Substitutos.SEFAZ
{
    public class CTe : IServico
    {
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
        private static readonly string[] UFs = { "11", "12", "13", "14", "15", "16", "17", "21", "22", "23", "24", "25", "26", "27", "28", "29", "31", "32", "33", "35", "41", "42", "43", "50", "51", "52", "53" };

        /// <summary>
        /// CT-e autorizados pela chave: o protocolo (protCTe) e os eventos registrados (procEventoCTe).
        /// </summary>
        private static readonly ConcurrentDictionary<string, Autorizado> Autorizados = new ConcurrentDictionary<string, Autorizado>();
        private static long UltimoProtocolo;

        private class Autorizado
        {
            public XElement Protocolo;
            public string NumeroProtocolo;
            public ConcurrentQueue<XElement> Eventos = new ConcurrentQueue<XElement>();
            public bool Cancelado;
        }

        public string[] Caminhos => new[] { "/ws/CTeRecepcaoSincV4.asmx", "/ws/CTeStatusServicoV4.asmx", "/ws/CTeConsultaV4.asmx", "/ws/CTeRecepcaoEventoV4.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            XElement dados;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                dados = XDocument.Parse(leitor.ReadToEnd()).Root.Element(Soap12 + "Body").Elements().First();
            }
            string servico = Path.GetFileNameWithoutExtension(pContexto.Request.Url.AbsolutePath);
            XElement retorno;
            switch (servico)
            {
                case "CTeRecepcaoSincV4":
                    retorno = Recepcao(dados.Value.Trim());
                    break;
                case "CTeStatusServicoV4":
                    retorno = Status(dados.Elements().First());
                    break;
                case "CTeConsultaV4":
                    retorno = Consulta(dados.Elements().First());
                    break;
                default:
                    retorno = Evento(dados.Elements().First());
                    break;
            }
            XNamespace wsdl = "http://www.portalfiscal.inf.br/cte/wsdl/" + servico;
            var resposta = new XDocument(new XElement(Soap12 + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap12),
                new XElement(Soap12 + "Body", new XElement(wsdl + "cteResult", retorno))));
            Program.Escrever(pContexto, 200, "application/soap+xml", resposta.Declaration + resposta.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// CT-e compactado (GZip, Base64): autorizado (100) ou rejeitado pela assinatura, pela chave ou por duplicidade.
        /// </summary>
        private static XElement Recepcao(string pDados)
        {
            XmlDocument documento;
            try
            {
                using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(pDados)), CompressionMode.Decompress))
                using (var leitor = new StreamReader(gzip))
                {
                    documento = new XmlDocument { PreserveWhitespace = true };
                    documento.LoadXml(leitor.ReadToEnd());
                }
            }
            catch (Exception)
            {
                return RetornoCTe("2", "35", 244, "Rejeição: Falha na descompactação da área de dados", null);
            }

            var cte = XElement.Parse(documento.OuterXml);
            var infCte = cte.Element(Cte + "infCte");
            var ide = infCte?.Element(Cte + "ide");
            // For 225 only the presence of infCte and ide is checked, whereas the SEFAZ validates
            // the whole message against the CT-e 4.00 schema and rejects any schema failure.
            if (ide == null)
            {
                return RetornoCTe("2", "35", 225, "Rejeição: Falha no Schema XML do CT-e", null);
            }
            string tpAmb = (string)ide.Element(Cte + "tpAmb"), cUF = (string)ide.Element(Cte + "cUF");
            string chave = ((string)infCte.Attribute("Id") ?? "").Replace("CTe", "");

            string digest = ConferirAssinatura(documento, "CTe", "infCte");
            int cStat;
            string xMotivo;
            Autorizado anterior;
            if (digest == null)
            {
                cStat = 297; xMotivo = "Rejeição: Assinatura difere do calculado";
            }
            else if (Conferir.Chave(chave) != null)
            {
                cStat = 253; xMotivo = "Rejeição: Digito Verificador da chave de acesso composta inválida";
            }
            else if (chave.Substring(0, 2) != cUF || chave.Substring(6, 14) != (string)infCte.Element(Cte + "emit").Element(Cte + "CNPJ")
                || chave.Substring(20, 2) != (string)ide.Element(Cte + "mod") || int.Parse(chave.Substring(22, 3)) != (int)ide.Element(Cte + "serie")
                || long.Parse(chave.Substring(25, 9)) != (long)ide.Element(Cte + "nCT"))
            {
                cStat = 227; xMotivo = "Rejeição: Chave de Acesso do Campo Id difere da concatenação dos campos correspondentes";
            }
            else if (Autorizados.TryGetValue(chave, out anterior))
            {
                cStat = 204; xMotivo = "Rejeição: Duplicidade de CT-e [nProt:" + anterior.NumeroProtocolo + "]";
            }
            else
            {
                cStat = 100; xMotivo = "Autorizado o uso do CT-e";
            }

            string nProt = cStat == 100 ? NovoProtocolo(cUF) : null;
            var protocolo = new XElement(Cte + "protCTe", new XAttribute("versao", "4.00"),
                new XElement(Cte + "infProt", nProt == null ? null : new XAttribute("Id", "CTe" + nProt),
                    new XElement(Cte + "tpAmb", tpAmb), new XElement(Cte + "verAplic", "SUBSTITUTO-SEFAZ"), new XElement(Cte + "chCTe", chave),
                    new XElement(Cte + "dhRecbto", Agora()), nProt == null ? null : new XElement(Cte + "nProt", nProt),
                    digest == null ? null : new XElement(Cte + "digVal", digest), new XElement(Cte + "cStat", cStat), new XElement(Cte + "xMotivo", xMotivo)));
            if (nProt != null)
            {
                Autorizados[chave] = new Autorizado { Protocolo = protocolo, NumeroProtocolo = nProt };
            }
            return RetornoCTe(tpAmb, cUF, cStat, xMotivo, protocolo);
        }

        private static XElement RetornoCTe(string pTpAmb, string pCUF, int pCStat, string pXMotivo, XElement pProtocolo)
        {
            return new XElement(Cte + "retCTe", new XAttribute("versao", "4.00"), new XElement(Cte + "tpAmb", pTpAmb), new XElement(Cte + "cUF", pCUF),
                new XElement(Cte + "verAplic", "SUBSTITUTO-SEFAZ"), new XElement(Cte + "cStat", pCStat), new XElement(Cte + "xMotivo", pXMotivo), pProtocolo);
        }

        /// <summary>
        /// Status do serviço: em operação (107) para a UF e o ambiente informados.
        /// </summary>
        private static XElement Status(XElement pConsulta)
        {
            string tpAmb = (string)pConsulta.Element(Cte + "tpAmb"), cUF = (string)pConsulta.Element(Cte + "cUF");
            bool valido = UFs.Contains(cUF) && (tpAmb == "1" || tpAmb == "2");
            // Any UF in the list with tpAmb 1 or 2 gets "in operation" with tMed 1, unlike the
            // SEFAZ, which can also report the service as paralysed (108 or 109).
            return new XElement(Cte + "retConsStatServCTe", new XAttribute("versao", "4.00"), new XElement(Cte + "tpAmb", tpAmb),
                new XElement(Cte + "verAplic", "SUBSTITUTO-SEFAZ"), new XElement(Cte + "cStat", valido ? 107 : 226),
                new XElement(Cte + "xMotivo", valido ? "Serviço em Operação" : "Rejeição: Código da UF do Emitente diverge da UF autorizadora"),
                new XElement(Cte + "cUF", cUF), new XElement(Cte + "dhRecbto", Agora()), new XElement(Cte + "tMed", 1));
        }

        /// <summary>
        /// Situação do CT-e pela chave: o protocolo de autorização e os eventos registrados, ou que não consta na base.
        /// </summary>
        private static XElement Consulta(XElement pConsulta)
        {
            string tpAmb = (string)pConsulta.Element(Cte + "tpAmb"), chave = (string)pConsulta.Element(Cte + "chCTe");
            var retorno = new XElement(Cte + "retConsSitCTe", new XAttribute("versao", "4.00"), new XElement(Cte + "tpAmb", tpAmb),
                new XElement(Cte + "verAplic", "SUBSTITUTO-SEFAZ"));
            Autorizado autorizado;
            if (Conferir.Chave(chave) != null)
            {
                retorno.Add(new XElement(Cte + "cStat", 236), new XElement(Cte + "xMotivo", "Rejeição: Chave de Acesso inválida"), new XElement(Cte + "cUF", "35"));
            }
            else if (!Autorizados.TryGetValue(chave, out autorizado))
            {
                retorno.Add(new XElement(Cte + "cStat", 217), new XElement(Cte + "xMotivo", "Rejeição: CT-e não consta na base de dados da SEFAZ"), new XElement(Cte + "cUF", chave.Substring(0, 2)));
            }
            else
            {
                retorno.Add(new XElement(Cte + "cStat", autorizado.Cancelado ? 101 : 100),
                    new XElement(Cte + "xMotivo", autorizado.Cancelado ? "Cancelamento de CT-e homologado" : "Autorizado o uso do CT-e"),
                    new XElement(Cte + "cUF", chave.Substring(0, 2)), autorizado.Protocolo, autorizado.Eventos.ToArray());
            }
            return retorno;
        }

        /// <summary>
        /// Evento assinado: homologado o cancelamento (110111) do CT-e autorizado, com o protocolo da autorização.
        /// </summary>
        private static XElement Evento(XElement pEvento)
        {
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(pEvento.ToString(SaveOptions.DisableFormatting));
            var infEvento = pEvento.Element(Cte + "infEvento");
            string chave = (string)infEvento.Element(Cte + "chCTe"), tpEvento = (string)infEvento.Element(Cte + "tpEvento");
            var detalhe = infEvento.Element(Cte + "detEvento")?.Elements().FirstOrDefault();
            Autorizado autorizado = null;
            int cStat;
            string xMotivo;
            if (ConferirAssinatura(documento, "eventoCTe", "infEvento") == null)
            {
                cStat = 297; xMotivo = "Rejeição: Assinatura difere do calculado";
            }
            else if (tpEvento != "110111" || detalhe == null || detalhe.Name != Cte + "evCancCTe")
            {
                cStat = 491; xMotivo = "Rejeição: O tpEvento informado inválido";
            }
            else if (!Autorizados.TryGetValue(chave ?? "", out autorizado))
            {
                cStat = 217; xMotivo = "Rejeição: CT-e não consta na base de dados da SEFAZ";
            }
            else if (autorizado.Cancelado)
            {
                cStat = 218; xMotivo = "Rejeição: CT-e já está cancelado na base de dados da SEFAZ";
            }
            else if ((string)detalhe.Element(Cte + "nProt") != autorizado.NumeroProtocolo)
            {
                cStat = 222; xMotivo = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
            }
            else if (((string)detalhe.Element(Cte + "xJust") ?? "").Trim().Length < 15)
            {
                cStat = 632; xMotivo = "Rejeição: Justificativa do cancelamento com menos de 15 caracteres";
            }
            else
            {
                cStat = 135; xMotivo = "Evento registrado e vinculado a CT-e";
            }

            string nProt = cStat == 135 ? NovoProtocolo(chave.Substring(0, 2)) : null;
            var retorno = new XElement(Cte + "retEventoCTe", new XAttribute("versao", "4.00"),
                new XElement(Cte + "infEvento", nProt == null ? null : new XAttribute("Id", "ID" + nProt),
                    new XElement(Cte + "tpAmb", (string)infEvento.Element(Cte + "tpAmb")), new XElement(Cte + "verAplic", "SUBSTITUTO-SEFAZ"),
                    new XElement(Cte + "cOrgao", (string)infEvento.Element(Cte + "cOrgao")), new XElement(Cte + "cStat", cStat),
                    new XElement(Cte + "xMotivo", xMotivo), new XElement(Cte + "chCTe", chave), new XElement(Cte + "tpEvento", tpEvento),
                    new XElement(Cte + "xEvento", "Cancelamento"), new XElement(Cte + "nSeqEvento", (string)infEvento.Element(Cte + "nSeqEvento")),
                    new XElement(Cte + "dhRegEvento", Agora()), nProt == null ? null : new XElement(Cte + "nProt", nProt)));
            if (nProt != null)
            {
                autorizado.Cancelado = true;
                autorizado.Eventos.Enqueue(new XElement(Cte + "procEventoCTe", new XAttribute("versao", "4.00"), pEvento, retorno));
            }
            return retorno;
        }

        /// <summary>
        /// Confere a assinatura (XML-DSig) do elemento pRaiz sobre o elemento pAssinado (pela referência ao seu Id);
        /// devolve o DigestValue ou null quando a assinatura falta ou não confere.
        /// </summary>
        private static string ConferirAssinatura(XmlDocument pDocumento, string pRaiz, string pAssinado)
        {
            var assinatura = pDocumento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Cast<XmlElement>().FirstOrDefault();
            var assinado = pDocumento.GetElementsByTagName(pAssinado, Cte.NamespaceName).Cast<XmlElement>().FirstOrDefault();
            if (assinatura == null || assinado == null || pDocumento.DocumentElement.LocalName != pRaiz)
            {
                return null;
            }
            var xml = new SignedXml(pDocumento);
            xml.LoadXml(assinatura);
            var referencia = (Reference)xml.SignedInfo.References[0];
            // CheckSignature with no argument verifies the signature only against the key carried
            // in KeyInfo. The certificate's chain, validity and owner are not examined, while the
            // SEFAZ rejects an expired or unaccepted certificate, or one whose CNPJ differs from
            // the emitter's.
            if (referencia.Uri != "#" + assinado.GetAttribute("Id") || !xml.CheckSignature())
            {
                return null;
            }
            return Convert.ToBase64String(referencia.DigestValue);
        }

        private static string NovoProtocolo(string pCUF)
        {
            return "1" + pCUF + DateTime.Now.ToString("yy") + Interlocked.Increment(ref UltimoProtocolo).ToString("0000000000");
        }

        private static string Agora()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }
    }
}
