// Substituto do serviço SolriRa do EDIWS do fabricante (DrateVio/EDIWS/SolriRa.asmx), que leva às gerenciadoras de risco o
// cadastro e a pesquisa de motoristas e veículos, as solicitações de monitoramento (gerenciamento de risco e pré-gerenciamento),
// os check-lists, as impressões, o encerramento do monitoramento e a importação das tabelas auxiliares das gerenciadoras.
// Aqui a resposta vem da requisição: CPF e placas conferidos; cadastros, pesquisas, solicitações e check-lists ficam
// guardados, as consultas, cancelamentos, encerramentos, resultados e impressões só respondem pelo que foi enviado antes, e
// cada importação de tabela auxiliar é contada por empresa e gerenciadora.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading;

namespace Substitutos.EDIWS
{
    public class SolriRa : IServico
    {
        private static readonly ConcurrentDictionary<string, string> Registros = new ConcurrentDictionary<string, string>();
        private static readonly ConcurrentDictionary<string, int> Importacoes = new ConcurrentDictionary<string, int>();
        private static int UltimoCheckList;

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/SolriRa.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string gr = p.ContainsKey("pIdGR") ? p["pIdGR"] : p.ContainsKey("pIdGerenciadoraRisco") ? p["pIdGerenciadoraRisco"] : null;
            string empresa = p.ContainsKey("pGrupo") ? p["pGrupo"] + "|" + p["pEmpresa"] + "|" + gr : null;
            string erro = null, mensagem, situacao = "1", anterior;
            switch (soap.Operacao)
            {
                case "CadastrarMotorista":
                case "PesquisarMotorista":
                case "PesquisarMotoristaFicha":
                    string cpf = p["pCnpjCpfCodigo"];
                    erro = Conferir.Cpf(cpf) ? null : "CPF do motorista inválido: " + cpf;
                    if (soap.Operacao == "PesquisarMotoristaFicha")
                    {
                        erro = erro ?? Placa(p["pVeiculo"]) ?? (string.IsNullOrEmpty(p["pUf_origem"]) || string.IsNullOrEmpty(p["pUf_destino"]) ? "Origem e destino da viagem obrigatórios." : null);
                    }
                    string registro = (soap.Operacao == "CadastrarMotorista" ? "motorista|" : "pesquisa|") + empresa + "|" + cpf;
                    if (erro == null)
                    {
                        Registros[registro] = DateTime.Now.ToString("s");
                    }
                    mensagem = soap.Operacao == "CadastrarMotorista" ? "Motorista " + cpf + " cadastrado na gerenciadora " + gr + "."
                        : "Pesquisa do motorista " + cpf + " registrada na gerenciadora " + gr + ", código " + Codigo(registro) + ".";
                    break;
                case "CadastrarVeiculo":
                case "PesquisarVeiculo":
                    erro = Placa(p["pPlaca"]);
                    string veiculo = (soap.Operacao == "CadastrarVeiculo" ? "veiculo|" : "pesquisa|") + empresa + "|" + p["pPlaca"];
                    if (erro == null)
                    {
                        Registros[veiculo] = DateTime.Now.ToString("s");
                    }
                    mensagem = soap.Operacao == "CadastrarVeiculo" ? "Veículo " + p["pPlaca"] + " cadastrado na gerenciadora " + gr + "."
                        : "Pesquisa do veículo " + p["pPlaca"] + " registrada na gerenciadora " + gr + ", código " + Codigo(veiculo) + ".";
                    break;
                case "ConsultarResultadoPesquisaMotorista":
                case "ConsultarResultadoPesquisaMotoristaFicha":
                case "ConsultarResultadoPesquisaVeiculo":
                    string pesquisado = p.ContainsKey("pPlaca") ? p["pPlaca"] : p["pCnpjCpfCodigo"];
                    bool feita = Registros.TryGetValue("pesquisa|" + empresa + "|" + pesquisado, out anterior);
                    situacao = feita ? "1" : "3";
                    mensagem = feita ? "Pesquisa de " + pesquisado + " de " + anterior + ": perfil adequado, código " + Codigo("pesquisa|" + empresa + "|" + pesquisado) + "."
                        : "Pesquisa de " + pesquisado + " não solicitada à gerenciadora " + gr + ".";
                    break;
                case "DownloadImpressaoDocumentoPesquisa":
                    string codigo = p["pCodigoPesquisaConsulta"];
                    var pesquisa = Registros.Keys.FirstOrDefault(x => x.StartsWith("pesquisa|" + empresa + "|") && Codigo(x) == codigo);
                    erro = pesquisa == null ? "Pesquisa " + codigo + " não encontrada." : null;
                    mensagem = "Impressão da pesquisa " + codigo + " de " + pesquisa?.Split('|').Last() + " gerada.";
                    break;
                case "CadastrarRota":
                    erro = int.Parse(p["pTrajeto"]) > 0 ? null : "Trajeto inválido.";
                    mensagem = "Rota do trajeto " + p["pTrajeto"] + " cadastrada na gerenciadora " + gr + ".";
                    break;
                case "EnviarGerenciamentoRisco":
                case "EnviarPreGerenciamentoRisco":
                    string solicitacao = (soap.Operacao == "EnviarGerenciamentoRisco" ? "gr|" + p["pSequenciaGR"] : "pre|" + p["pID"]);
                    erro = Registros.TryAdd(solicitacao, "em monitoramento") ? null : "Solicitação " + solicitacao.Split('|')[1] + " já enviada (" + Registros[solicitacao] + ").";
                    mensagem = "Solicitação de monitoramento " + solicitacao.Split('|')[1] + " enviada, SM " + Codigo(solicitacao) + ".";
                    break;
                case "CancelarGerenciamentoRisco":
                case "CancelarPreGerenciamentoRisco":
                    string cancelada = (soap.Operacao == "CancelarGerenciamentoRisco" ? "gr|" + p["pSequenciaGR"] : "pre|" + p["pID"]);
                    erro = !Registros.TryGetValue(cancelada, out anterior) ? "Solicitação " + cancelada.Split('|')[1] + " não enviada."
                        : anterior == "cancelada" ? "Solicitação " + cancelada.Split('|')[1] + " já cancelada."
                        : soap.Operacao == "CancelarGerenciamentoRisco" && (p["pJustificativa"] ?? "").Trim().Length < 10 ? "Justificativa do cancelamento obrigatória." : null;
                    if (erro == null)
                    {
                        Registros[cancelada] = "cancelada";
                    }
                    mensagem = "Solicitação " + cancelada.Split('|')[1] + " cancelada.";
                    break;
                case "EncerrarGerenciamentoRisco":
                    string encerrada = "gr|" + p["pSequenciaGR"];
                    erro = !Registros.TryGetValue(encerrada, out anterior) ? "Solicitação " + p["pSequenciaGR"] + " não enviada."
                        : anterior != "em monitoramento" ? "Solicitação " + p["pSequenciaGR"] + " " + anterior + ": não pode ser encerrada." : null;
                    if (erro == null)
                    {
                        Registros[encerrada] = "encerrada";
                    }
                    mensagem = "Monitoramento da SM " + Codigo(encerrada) + " encerrado.";
                    break;
                case "ConsultarStatusGerenciamentoRisco":
                case "DownloadImpressaoGerenciamentoRisco":
                    erro = Registros.TryGetValue("gr|" + p["pSequenciaGR"], out anterior) ? null : "Solicitação " + p["pSequenciaGR"] + " não enviada.";
                    mensagem = soap.Operacao == "ConsultarStatusGerenciamentoRisco" ? "Solicitação " + p["pSequenciaGR"] + " " + anterior + "."
                        : "Impressão da SM " + Codigo("gr|" + p["pSequenciaGR"]) + " (" + anterior + ") gerada.";
                    break;
                case "IncluirCheckList":
                    DateTime agendamento;
                    erro = Placa(p["pVeiculo"]) ?? (DateTime.TryParse(p["pDtAgendamento"], out agendamento) ? null : "Data de agendamento inválida: " + p["pDtAgendamento"]);
                    int checkList = erro == null ? Interlocked.Increment(ref UltimoCheckList) : 0;
                    if (erro == null)
                    {
                        Registros["checklist|" + checkList] = p["pVeiculo"] + (p["pTestarSensorTemperatura"] == "1" ? " com teste do sensor de temperatura" : "");
                    }
                    mensagem = "Check-list " + checkList + " do veículo " + p["pVeiculo"] + " agendado para " + p["pDtAgendamento"] + ".";
                    break;
                case "GerarResultadoCheckList":
                    erro = Registros.TryGetValue("checklist|" + p["pIdGerarResultadoCheckList"], out anterior) ? null : "Check-list " + p["pIdGerarResultadoCheckList"] + " não incluído.";
                    mensagem = "Resultado do check-list " + p["pIdGerarResultadoCheckList"] + " (" + anterior + "): aprovado.";
                    break;
                default:
                    if (!soap.Operacao.StartsWith("Importar") || empresa == null)
                    {
                        soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                        return;
                    }
                    string tabela = soap.Operacao.Substring("Importar".Length);
                    erro = int.Parse(gr) <= 0 ? "Gerenciadora de risco inválida: " + gr : null;
                    int importacoes = erro == null ? Importacoes.AddOrUpdate(empresa + "|" + tabela, 1, (k, n) => n + 1) : 0;
                    mensagem = "Tabela " + tabela + " da gerenciadora " + gr + " importada para o grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"]
                        + (importacoes > 1 ? " (atualização " + importacoes + ")." : ".");
                    break;
            }
            soap.Responder(pContexto, Tuple.Create("SituacaoEnvio", (object)(erro != null ? "2" : situacao)), Tuple.Create("Mensagem", (object)(erro ?? mensagem)));
        }

        private static string Placa(string pPlaca)
        {
            return Conferir.Placa(pPlaca) ? null : "Placa inválida: " + pPlaca;
        }

        private static string Codigo(string pRegistro)
        {
            return (pRegistro.GetHashCode() & 0x7FFFFFFF).ToString("0000000000");
        }
    }
}
