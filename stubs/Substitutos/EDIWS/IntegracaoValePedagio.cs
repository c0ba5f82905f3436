// Substituto do serviço IntegracaoValePedagio do EDIWS do fabricante (DrateVio/EDIWS/IntegracaoValePedagio.asmx), que
// transmite, libera, paga e cancela os vales-pedágio nas administradoras, vincula cartões, importa extratos e praças e
// consulta TAGs. Aqui a administradora é a memória do processo: cada vale-pedágio (grupo, empresa, filial, unidade,
// diferenciador, sequência) segue transmitido -> liberado -> pago, ou cancelado; cada passo fora de ordem é recusado.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class IntegracaoValePedagio : IServico
    {
        private const string Transmitido = "transmitido", Liberado = "liberado", Pago = "pago", Cancelado = "cancelado";

        private class Vale
        {
            public int Numero;
            public string Situacao;
            public int Cartao;
        }

        private readonly Dictionary<string, Vale> vales = new Dictionary<string, Vale>();
        private readonly HashSet<string> pracas = new HashSet<string>();
        private int numeros, cartoes;

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/IntegracaoValePedagio.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string empresa = "grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"];

            lock (vales)
            {
                if (soap.Operacao == "ConsultarTagPedagio" || soap.Operacao == "ConsultarSituacaoTagVeiculo")
                {
                    Func<string, string> texto = x => p.ContainsKey(x) ? p[x].Trim().ToUpper() : "";
                    string placa = texto("pPlaca"), tag = texto("pNumeroTag"), favorecido = texto("pCodigoCadastroFavorecido");
                    string erroTag = int.Parse(p["pAdministradora"]) <= 0 ? "Administradora inválida: " + p["pAdministradora"]
                        : placa.Length == 0 && tag.Length == 0 ? "Informe a TAG ou a placa."
                        : placa.Length > 0 && !Conferir.Placa(placa) ? "Placa inválida: " + p["pPlaca"] : null;
                    string consulta = (tag.Length > 0 ? "TAG " + tag + (placa.Length > 0 ? ", " : "") : "") + (placa.Length > 0 ? "placa " + placa : "")
                        + (favorecido.Length > 0 ? ", favorecido " + favorecido : "");
                    soap.Responder(pContexto, Tuple.Create("Erro", (object)(erroTag != null)),
                        Tuple.Create("MensagemCompleta", (object)(erroTag ?? consulta + " (" + empresa + "): nenhuma TAG ativa na administradora " + p["pAdministradora"] + ".")));
                    return;
                }

                if (soap.Operacao == "ImportarExtrato" || soap.Operacao == "ImportarPracaPedagio")
                {
                    bool valido = int.Parse(p["pGrupo"]) > 0 && int.Parse(p["pEmpresa"]) > 0;
                    string prefixo = p["pGrupo"] + "." + p["pEmpresa"] + ".";
                    string mensagemImportacao = !valido ? "Grupo e empresa devem ser positivos (" + empresa + ")."
                        : soap.Operacao == "ImportarExtrato" ? "Extrato da administradora importado (" + empresa + "): "
                            + vales.Count(x => x.Key.StartsWith(prefixo) && x.Value.Situacao == Pago) + " vale(s)-pedágio pago(s)."
                        : "Praças de pedágio " + (pracas.Add(prefixo) ? "importadas" : "atualizadas") + " (" + empresa + ").";
                    soap.Responder(pContexto, Retorno(valido, mensagemImportacao));
                    return;
                }

                var chave = new[] { "pGrupo", "pEmpresa", "pFilial", "pUnidade", "pDiferenciadorSequencia", "pSequencia" }.Select(x => int.Parse(p[x])).ToArray();
                string id = string.Join(".", chave);
                string descricao = "Vale-pedágio " + string.Join("-", chave.Skip(3)) + " (" + empresa + ", filial " + chave[2] + ")";
                Vale vale = vales.ContainsKey(id) ? vales[id] : null;
                string erro = chave[0] <= 0 || chave[1] <= 0 || chave[2] <= 0 || chave[3] < 0 || chave[4] < 0 || chave[5] <= 0
                    ? descricao + ": grupo, empresa, filial e sequência devem ser positivos."
                    : vale == null && soap.Operacao != "Transmitir" && soap.Operacao != "IncluirAtualizarCartao" ? descricao + " não foi transmitido à administradora."
                    : null;
                string mensagem = null;

                if (erro == null)
                {
                    switch (soap.Operacao)
                    {
                        case "Transmitir":
                            if (vale != null && vale.Situacao != null && vale.Situacao != Cancelado)
                            {
                                erro = descricao + " já foi transmitido sob o nº " + vale.Numero + " (" + vale.Situacao + ").";
                                break;
                            }
                            vale = vales[id] = new Vale { Numero = ++numeros, Situacao = Transmitido, Cartao = vale == null ? 0 : vale.Cartao };
                            mensagem = descricao + " transmitido à administradora sob o nº " + vale.Numero + ".";
                            break;
                        case "IncluirAtualizarCartao":
                            vale = vales.ContainsKey(id) ? vale : vales[id] = new Vale();
                            mensagem = "Cartão nº " + (vale.Cartao == 0 ? (vale.Cartao = ++cartoes) + " incluído" : vale.Cartao + " atualizado") + " para o " + descricao + ".";
                            break;
                        case "Liberar":
                        case "PagarPedagio":
                            string antes = soap.Operacao == "Liberar" ? Transmitido : Liberado;
                            erro = vale.Situacao != antes ? descricao + " está " + (vale.Situacao ?? "sem transmissão") + ": só um vale-pedágio " + antes + " pode ser " + (antes == Transmitido ? Liberado : Pago) + "." : null;
                            vale.Situacao = erro == null ? (antes == Transmitido ? Liberado : Pago) : vale.Situacao;
                            mensagem = descricao + " nº " + vale.Numero + " " + vale.Situacao + " na administradora.";
                            break;
                        case "CancelarV2":
                            erro = p["pMotivo"].Trim().Length == 0 ? "Informe o motivo do cancelamento."
                                : vale.Situacao != Transmitido && vale.Situacao != Liberado ? descricao + " está " + (vale.Situacao ?? "sem transmissão") + " e não pode ser cancelado." : null;
                            vale.Situacao = erro == null ? Cancelado : vale.Situacao;
                            mensagem = descricao + " nº " + vale.Numero + " cancelado: " + p["pMotivo"].Trim() + ".";
                            break;
                        case "ConsultarCartao":
                            erro = vale.Cartao == 0 ? "Nenhum cartão vinculado ao " + descricao + "." : null;
                            mensagem = "Cartão nº " + vale.Cartao + " vinculado ao " + descricao + ".";
                            break;
                        case "Sincronizar":
                        case "BuscarValorValePedagio":
                        case "ObterReciboValePedagio":
                            erro = vale.Situacao == null ? descricao + " não foi transmitido à administradora."
                                : vale.Situacao == Cancelado && soap.Operacao != "Sincronizar" ? descricao + " nº " + vale.Numero + " está cancelado." : null;
                            mensagem = (soap.Operacao == "Sincronizar" ? "Sincronizado: " : soap.Operacao == "ObterReciboValePedagio" ? "Recibo: " : "Valor buscado na administradora: ")
                                + descricao + " nº " + vale.Numero + ", " + vale.Situacao + (vale.Cartao > 0 ? ", cartão nº " + vale.Cartao : "") + ".";
                            break;
                        default:
                            soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                            return;
                    }
                }

                soap.Responder(pContexto, Retorno(erro == null, erro ?? mensagem));
            }
        }

        private static Tuple<string, object>[] Retorno(bool pEnviado, string pMensagem)
        {
            return new[] { Tuple.Create("SituacaoEnvio", (object)(pEnviado ? "0" : "2")), Tuple.Create("MensagemCompleta", (object)pMensagem) };
        }
    }
}
