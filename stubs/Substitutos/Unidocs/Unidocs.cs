// Substituto dos web services da Unidocs (portal de documentos dos embarcadores): WsAutenticacao, WsConsultaDownloadCTe e
// WsConsultaDownloadMDFe. A autenticação confere o CNPJ e exige a senha e abre uma sessão; a consulta de um dia (aaaa-mm-dd)
// numa sessão aberta gera uma requisição, cujo resultado é um arquivo zip com o CT-e (ou o MDF-e) emitido naquele dia pelo
// CNPJ da sessão, mais a NF-e transportada quando pedida. Sessão desconhecida responde 525; requisição ou arquivo de outra
// sessão são recusados; "somente não consultados" não devolve de novo o que a sessão já baixou.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Substitutos.Fiscal;

namespace Substitutos.Unidocs
{
    public class Unidocs : IServico
    {
        private readonly Dictionary<string, string> sessoes = new Dictionary<string, string>();
        private readonly Dictionary<long, Tuple<string, string[]>> requisicoes = new Dictionary<long, Tuple<string, string[]>>();
        private readonly HashSet<string> consultados = new HashSet<string>();
        private long sequencia;

        public string[] Caminhos => new[] { "/ws/WsAutenticacao", "/ws/WsConsultaDownloadCTe", "/ws/WsConsultaDownloadMDFe" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            bool mdfe = pContexto.Request.Url.AbsolutePath.EndsWith("MDFe");
            lock (sessoes)
            {
                string cnpj;
                switch (soap.Operacao)
                {
                    case "autenticar":
                        if (!Conferir.Cnpj(p["pCnpj"]) || string.IsNullOrEmpty(p["pSenha"]))
                        {
                            soap.Responder(pContexto, Campo("codigo", 20), Campo("mensagem", "CNPJ inválido ou senha não informada."));
                            return;
                        }
                        string sessao = Guid.NewGuid().ToString("N");
                        sessoes[sessao] = p["pCnpj"];
                        soap.Responder(pContexto, Campo("codigo", 10), Campo("mensagem", "Sessão aberta."), Campo("idSessao", sessao));
                        return;
                    case "consultaDocumento":
                        if (!sessoes.TryGetValue(p["pIdSessao"], out cnpj))
                        {
                            soap.Responder(pContexto, Campo("codigo", 525), Campo("mensagem", "Sessão expirada."));
                            return;
                        }
                        DateTime dia;
                        if (!DateTime.TryParseExact(p["pDtConsulta"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dia))
                        {
                            soap.Responder(pContexto, Campo("codigo", 30), Campo("mensagem", "Data de consulta inválida: " + p["pDtConsulta"]));
                            return;
                        }
                        requisicoes[++sequencia] = Tuple.Create(p["pIdSessao"], Arquivos(cnpj, dia, mdfe, p["pAnexarNFe"] == "true", p["pSomenteDocumentoNaoConsultado"] == "true"));
                        soap.Responder(pContexto, Campo("codigo", 11), Campo("mensagem", "Consulta recebida."), Campo("codigoRequisicaoConsulta", sequencia));
                        return;
                    case "obterResultadoConsulta":
                        Tuple<string, string[]> requisicao;
                        if (!requisicoes.TryGetValue(long.Parse(p["pCodigoRequisicaoConsulta"]), out requisicao) || requisicao.Item1 != p["pIdSessao"])
                        {
                            soap.Responder(pContexto, Campo("codigo", 31), Campo("mensagem", "Requisição não encontrada nesta sessão."));
                            return;
                        }
                        var campos = new List<Tuple<string, object>> { Campo("codigo", 13), Campo("statusRequisicaoConsulta", 3), Campo("mensagem", "Consulta finalizada.") };
                        if (requisicao.Item2.Length > 0)
                        {
                            campos.Add(Campo("codigoArquivos", long.Parse(p["pCodigoRequisicaoConsulta"])));
                        }
                        soap.Responder(pContexto, campos.ToArray());
                        return;
                    case "realizarDownloadArquivos":
                        if (!requisicoes.TryGetValue(long.Parse(p["pCodigoArquivoCompactado"]), out requisicao) || requisicao.Item1 != p["pIdSessao"] || requisicao.Item2.Length == 0)
                        {
                            soap.Responder(pContexto, Campo("codigo", 32), Campo("mensagem", "Arquivo não encontrado nesta sessão."));
                            return;
                        }
                        var xml = new List<Tuple<string, string>>();
                        foreach (string documento in requisicao.Item2)
                        {
                            xml.Add(Tuple.Create(xml.Count + ".xml", documento));
                        }
                        soap.Responder(pContexto, Campo("codigo", 14), Campo("mensagem", "Arquivo disponível."), Campo("statusArquivoCompactado", 3),
                            Campo("conteudoArquivo", Convert.ToBase64String(DocumentoFiscal.Zip(xml.ToArray()))));
                        return;
                }
            }
            soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
        }

        /// <summary>
        /// Os xml do dia: o CT-e (ou o MDF-e) emitido pelo CNPJ, numerado pela data, e a NF-e transportada quando anexada.
        /// </summary>
        private string[] Arquivos(string pCnpj, DateTime pDia, bool pMDFe, bool pAnexarNFe, bool pSomenteNaoConsultados)
        {
            if (!consultados.Add(pCnpj + pDia.ToString("yyyyMMdd") + pMDFe) && pSomenteNaoConsultados)
            {
                return new string[0];
            }
            int numero = int.Parse(pDia.ToString("yyMMdd"));
            string emitente = DocumentoFiscal.CnpjDe("embarcador " + pCnpj);
            string chaveNFe = DocumentoFiscal.Chave(pDia, emitente, 55, 1, numero);
            string chaveCTe = DocumentoFiscal.Chave(pDia, pCnpj, 57, 1, numero);
            var arquivos = new List<string>();
            arquivos.Add(pMDFe ? DocumentoFiscal.MDFe(DocumentoFiscal.Chave(pDia, pCnpj, 58, 1, numero), pDia.AddHours(10), chaveCTe)
                : DocumentoFiscal.CTe(chaveCTe, pDia.AddHours(10), emitente, DocumentoFiscal.CnpjDe("destinatario " + pCnpj), chaveNFe));
            if (pAnexarNFe && !pMDFe)
            {
                arquivos.Add(DocumentoFiscal.NFe(chaveNFe, pDia.AddHours(8), DocumentoFiscal.CnpjDe("destinatario " + pCnpj)));
            }
            return arquivos.ToArray();
        }

        private static Tuple<string, object> Campo(string pNome, object pValor)
        {
            return Tuple.Create(pNome, pValor);
        }
    }
}
