// Substituto do serviço SimConsulta do EDIWS do fabricante (DrateVio/EDIWS/SimConsulta.asmx), que consulta NF-e no SIM,
// seguro-desemprego e o cadastro da ANTT. Aqui as respostas vêm só da requisição: os documentos são conferidos pelos
// dígitos verificadores e a mensagem descreve o que a chave ou o documento informam.
using System;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class SimConsulta : IServico
    {
        public string[] Caminhos => new[] { "/DrateVio/EDIWS/SimConsulta.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string erro = null, mensagem = null;

            switch (soap.Operacao)
            {
                case "ConsultaSimNFeCompleta":
                case "ConsultaSimNFeResumida":
                    string chave = p["pChaveAcesso"];
                    erro = Conferir.Chave(chave);
                    if (erro == null)
                    {
                        mensagem = string.Format("NF-e modelo {0}, série {1}, número {2}, emitente CNPJ {3}, UF {4}, emissão {5}/20{6}: consulta {7} realizada (grupo {8}, empresa {9}, filial {10}){11}.",
                            chave.Substring(20, 2), int.Parse(chave.Substring(22, 3)), int.Parse(chave.Substring(25, 9)), chave.Substring(6, 14), chave.Substring(0, 2),
                            chave.Substring(4, 2), chave.Substring(2, 2), soap.Operacao == "ConsultaSimNFeCompleta" ? "completa" : "resumida",
                            p["pGrupo"], p["pEmpresa"], p["pFilial"], p.ContainsKey("pForcarDownload") && p["pForcarDownload"] == "true" ? ", download forçado" : "");
                    }
                    break;
                case "ConsultaSimSeguroDesemprego":
                    erro = Conferir.Digito(p["pPIS"], 11, new[] { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) ? null : "PIS inválido: " + p["pPIS"];
                    mensagem = "Seguro-desemprego do PIS " + p["pPIS"] + " consultado.";
                    break;
                case "ConsultaSimSeguroDesempregoCPF":
                    erro = Conferir.Cpf(p["pCPF"]) ? null : "CPF inválido: " + p["pCPF"];
                    mensagem = "Seguro-desemprego do CPF " + p["pCPF"] + " consultado.";
                    break;
                case "ConsultaANTT":
                    string documento = p["pCnpjCpf"];
                    bool cnpj = documento.Length == 14;
                    erro = (cnpj ? Conferir.Cnpj(documento) : Conferir.Cpf(documento)) ? null : "CNPJ/CPF inválido: " + documento;
                    mensagem = "Cadastro ANTT do transportador " + (cnpj ? "CNPJ " : "CPF ") + documento + " consultado (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ").";
                    break;
                default:
                    soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                    return;
            }

            soap.Responder(pContexto, Tuple.Create("erro", (object)(erro != null)), Tuple.Create("mensagem", (object)(erro ?? mensagem)));
        }
    }
}
