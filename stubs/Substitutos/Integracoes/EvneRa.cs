// Substituto da API REST da EvneRa (plataforma de agendamento de coletas e embarques), que recebe da transportadora os
// cadastros de motoristas, embarcadores, transportadoras e veículos, as coletas e as programações de embarque de cada
// coleta. Aqui a EvneRa guarda em memória o que recebeu: confere CPF, CNPJ, UF, placa e chaves de CT-e, recusa incluir
// (POST) o que já existe e alterar (PUT) o que não existe, e só aceita coleta e programação de embarque com motorista,
// transportadora e veículo já cadastrados e com a coleta já recebida. A recusa é um 400 com a lista "erros".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.Integracoes
{
    public class EvneRa : IServico
    {
        private readonly Dictionary<string, HashSet<string>> cadastros = new Dictionary<string, HashSet<string>>
        {
            { "motoristas", new HashSet<string>() }, { "embarcadores", new HashSet<string>() }, { "transportadoras", new HashSet<string>() }
        };
        private readonly Dictionary<string, string> veiculos = new Dictionary<string, string>();
        private readonly HashSet<string> coletas = new HashSet<string>();
        private readonly HashSet<string> programacoes = new HashSet<string>();

        public string[] Caminhos => new[] { "/EvneRa/motoristas", "/EvneRa/embarcadores", "/EvneRa/transportadoras", "/EvneRa/veiculos", "/EvneRa/coletas", "/EvneRa/programacaoembarque" };

        public void Responder(HttpListenerContext pContexto)
        {
            var corpo = Rest.Ler(pContexto.Request);
            string recurso = pContexto.Request.Url.AbsolutePath.Substring("/EvneRa/".Length);
            bool incluir = pContexto.Request.HttpMethod == "POST";
            var erros = new List<object>();
            Action<string, string> erro = (codigo, descricao) => erros.Add(new { codigo, descricao });
            string mensagem;

            lock (cadastros)
            {
                switch (recurso)
                {
                    case "motoristas":
                        mensagem = Cadastrar(corpo.Lista("motoristas"), "motoristas", incluir, "cpfMotorista", "nomeMotorista", Conferir.Cpf, null, erro);
                        break;
                    case "embarcadores":
                        mensagem = Cadastrar(corpo.Lista("embarcadores"), "embarcadores", incluir, "cnpjEmbarcador", "razaoSocialEmbarcador", Conferir.Cnpj,
                            x => Conferir.UFs.Contains(x.Texto("estadoEmbarcador") ?? "") ? null : "UF do embarcador inválida: " + x.Texto("estadoEmbarcador"), erro);
                        break;
                    case "transportadoras":
                        mensagem = Cadastrar(corpo.Lista("transportadoras"), "transportadoras", incluir, "cnpjTransportadora", "razaoSocialTransportadora", Conferir.Cnpj, null, erro);
                        break;
                    case "veiculos":
                        mensagem = Veiculos(corpo.Lista("veiculos"), incluir, erro);
                        break;
                    case "coletas":
                        mensagem = Coleta(corpo.Objeto("coleta"), erro);
                        break;
                    default:
                        mensagem = Programacao(corpo.Objeto("programacaoEmbarque"), pContexto.Request.QueryString["coleta"], erro);
                        break;
                }
            }

            Rest.Responder(pContexto, erros.Count == 0 ? 200 : 400, erros.Count == 0 ? (object)new { mensagem } : new { erros });
        }

        private string Cadastrar(List<Dictionary<string, object>> pItens, string pRecurso, bool pIncluir, string pCampoDocumento, string pCampoNome,
            Func<string, bool> pDocumentoValido, Func<Dictionary<string, object>, string> pConferir, Action<string, string> pErro)
        {
            var cadastrados = cadastros[pRecurso];
            var aceitos = new List<string>();
            if (pItens.Count == 0)
            {
                pErro("400", "Nenhum cadastro em " + pRecurso + ".");
            }
            foreach (var item in pItens)
            {
                string documento = item.Texto(pCampoDocumento);
                string problema = !pDocumentoValido(documento) ? pCampoDocumento + " inválido: " + documento
                    : string.IsNullOrWhiteSpace(item.Texto(pCampoNome)) ? pCampoNome + " não informado para " + documento
                    : pConferir?.Invoke(item)
                    ?? (pIncluir && cadastrados.Contains(documento) ? documento + " já cadastrado em " + pRecurso + "."
                    : !pIncluir && !cadastrados.Contains(documento) ? documento + " não cadastrado em " + pRecurso + "; não pode ser alterado." : null);
                if (problema != null)
                {
                    pErro(pIncluir ? "422" : "404", problema);
                }
                else
                {
                    aceitos.Add(documento);
                }
            }
            aceitos.ForEach(x => cadastrados.Add(x));
            return aceitos.Count + " cadastro(s) " + (pIncluir ? "incluído(s)" : "alterado(s)") + " em " + pRecurso + ".";
        }

        private string Veiculos(List<Dictionary<string, object>> pItens, bool pIncluir, Action<string, string> pErro)
        {
            foreach (var item in pItens)
            {
                string placa = item.Texto("placaVeiculo"), transportadora = item.Texto("cnpjTransportadora");
                string problema = !Conferir.Placa(placa) ? "Placa inválida: " + placa
                    : transportadora == null ? "CNPJ da transportadora do veículo " + placa + " não informado."
                    : !cadastros["transportadoras"].Contains(transportadora) ? "Transportadora " + transportadora + " do veículo " + placa + " não cadastrada."
                    : pIncluir && veiculos.ContainsKey(placa) ? "Veículo " + placa + " já cadastrado."
                    : !pIncluir && !veiculos.ContainsKey(placa) ? "Veículo " + placa + " não cadastrado; não pode ser alterado." : null;
                if (problema != null)
                {
                    pErro("422", problema);
                    continue;
                }
                veiculos[placa] = transportadora;
            }
            return pItens.Count + " veículo(s) recebido(s).";
        }

        private string Coleta(Dictionary<string, object> pColeta, Action<string, string> pErro)
        {
            string chave = pColeta.Texto("chaveDocumentos");
            DateTime data;
            string problema = string.IsNullOrEmpty(chave) ? "Chave da coleta não informada."
                : coletas.Contains(chave) ? "Coleta " + chave + " já recebida."
                : !Conferir.Cnpj(pColeta.Texto("cnpjRemetente")) ? "CNPJ do remetente inválido: " + pColeta.Texto("cnpjRemetente")
                : !cadastros["transportadoras"].Contains(pColeta.Texto("cnpjTransportadora") ?? "") ? "Transportadora " + pColeta.Texto("cnpjTransportadora") + " não cadastrada."
                : !cadastros["motoristas"].Contains(pColeta.Texto("cpfMotorista") ?? "") ? "Motorista " + pColeta.Texto("cpfMotorista") + " não cadastrado."
                : !DateTime.TryParseExact(pColeta.Texto("dataColeta"), "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out data) ? "Data da coleta inválida: " + pColeta.Texto("dataColeta")
                : null;
            if (problema != null)
            {
                pErro("422", problema);
                return null;
            }
            coletas.Add(chave);
            return "Coleta " + chave + " recebida.";
        }

        private string Programacao(Dictionary<string, object> pProgramacao, string pColeta, Action<string, string> pErro)
        {
            string chave = pProgramacao.Texto("chaveDocumentos");
            var ctes = pProgramacao.Lista("locaisEntrega").SelectMany(x => x.Lista("ctes")).ToList();
            string problema = pColeta == null || !coletas.Contains(pColeta) ? "Coleta " + pColeta + " não recebida."
                : pProgramacao.Texto("chaveDocumentosColeta") != pColeta ? "A programação é de outra coleta: " + pProgramacao.Texto("chaveDocumentosColeta")
                : programacoes.Contains(chave) ? "Programação de embarque " + chave + " já recebida."
                : !cadastros["motoristas"].Contains(pProgramacao.Texto("cpfMotorista") ?? "") ? "Motorista " + pProgramacao.Texto("cpfMotorista") + " não cadastrado."
                : !veiculos.ContainsKey(pProgramacao.Texto("placaVeiculo") ?? "") ? "Veículo " + pProgramacao.Texto("placaVeiculo") + " não cadastrado."
                : ctes.Count == 0 ? "Programação de embarque sem CT-e nos locais de entrega."
                : ctes.Select(x => Conferir.Chave(x.Texto("chaveCte"))).FirstOrDefault(x => x != null);
            if (problema != null)
            {
                pErro("422", problema);
                return null;
            }
            programacoes.Add(chave);
            return "Programação de embarque " + chave + " recebida com " + ctes.Count + " CT-e.";
        }
    }
}
