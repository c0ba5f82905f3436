// Substituto da API REST da Extratta (cartão frete): cadastros (Filial, Cliente, Proprietario, Veiculo, Motorista,
// Cartoes/VincularCartao), a viagem com seus eventos de pagamento (Viagem/Integrar: inclui, ou liquida as parcelas de
// uma viagem já integrada) e a consulta do pagamento (PagamentoFrete/Consultar). Aqui o que foi integrado fica guardado
// enquanto o substituto estiver no ar: a viagem só é aceita com veículo e motorista integrados, documentos são conferidos
// e a parcela já liquidada é recusada.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.Extratta
{
    /// <summary>
    /// Registration calls (Filial, Cliente, Proprietario, Veiculo, Motorista) go to Cadastrar,
    /// which files the checked key under the registration name in lstCadastros. VincularCartao and
    /// IncluirViagem look keys up there, so owners, vehicles and drivers must be registered first.
    /// Viagem/Integrar goes to IncluirViagem when idViagem is missing or "0", and to LiquidarViagem
    /// otherwise. A trip gets an id from the same counter as its events, and lstControles maps
    /// "company CNPJ/control number" to that id so repeats are refused. Only LiquidarViagem sets
    /// the tokens that PagamentoFrete/Consultar searches. A business error still answers 200, with
    /// sucesso false and the error as mensagem.
    /// </summary>
    public class Extratta : IServico
    {
        private const string Raiz = "/extratta/api/";

        /// <summary>
        /// Situação do evento (parcela): 0 aberto, 1 baixado (pago), 2 aguardando liberação.
        /// </summary>
        private const int Baixado = 1;

        private class Evento
        {
            public long Id;
            public string NumeroControle;
            public decimal Valor;
            public int Status;
            public string Token;
        }

        private readonly Dictionary<string, HashSet<string>> lstCadastros = new Dictionary<string, HashSet<string>>();
        private readonly Dictionary<long, List<Evento>> lstViagens = new Dictionary<long, List<Evento>>();
        private readonly Dictionary<string, long> lstControles = new Dictionary<string, long>();
        private long nUltimoId = 80000;

        public string[] Caminhos => new[] { "Filial/Integrar", "Cliente/Integrar", "Proprietario/Integrar", "Veiculo/Integrar", "Motorista/Integrar",
            "Cartoes/VincularCartao", "Viagem/Integrar", "PagamentoFrete/Consultar/" }.Select(x => Raiz + x).ToArray();

        public void Responder(HttpListenerContext pContexto)
        {
            string metodo = pContexto.Request.Url.AbsolutePath.Substring(Raiz.Length).TrimEnd('/');
            Dictionary<string, object> envio;
            if (pContexto.Request.HttpMethod == "GET")
            {
                envio = pContexto.Request.QueryString.AllKeys.ToDictionary(x => x, x => (object)pContexto.Request.QueryString[x], StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                envio = new Dictionary<string, object>(Rest.Ler(pContexto.Request), StringComparer.OrdinalIgnoreCase);
            }
            var retorno = new Dictionary<string, object>();
            string erro;
            if (!Conferir.Cnpj(Texto(envio, "CNPJAplicacao")) || string.IsNullOrEmpty(Texto(envio, "token")))
            {
                Rest.Responder(pContexto, 400, new { sucesso = false, mensagem = "CNPJAplicacao ou token inválido." });
                return;
            }
            lock (this)
            {
                switch (metodo)
                {
                    case "Viagem/Integrar":
                        erro = Texto(envio, "idViagem") == "0" || Texto(envio, "idViagem") == null ? IncluirViagem(envio, retorno) : LiquidarViagem(envio, retorno);
                        break;
                    case "PagamentoFrete/Consultar":
                        var evento = lstViagens.Values.SelectMany(x => x).FirstOrDefault(x => x.Token != null && x.Token == Texto(envio, "TokenPagamento"));
                        erro = evento == null ? "Pagamento " + Texto(envio, "TokenPagamento") + " não encontrado." : null;
                        retorno["objeto"] = evento == null ? null : new { status = evento.Status };
                        break;
                    case "Cartoes/VincularCartao":
                        erro = !Cadastrado("Proprietario", Texto(envio, "documento")) ? "Proprietário " + Texto(envio, "documento") + " não integrado."
                            : Texto(envio, "numeroCartao") == "0" ? "Informe o número do cartão." : null;
                        break;
                    default:
                        erro = Cadastrar(metodo.Split('/')[0], envio);
                        break;
                }
            }
            retorno["sucesso"] = erro == null;
            retorno["mensagem"] = erro ?? metodo + " realizado com sucesso.";
            Rest.Responder(pContexto, 200, retorno);
        }

        /// <summary>
        /// Guarda o documento (ou a placa) do cadastro, conferido.
        /// </summary>
        private string Cadastrar(string pCadastro, Dictionary<string, object> pEnvio)
        {
            string chave = Texto(pEnvio, pCadastro == "Filial" ? "CNPJ" : pCadastro == "Cliente" ? "cnpjcpf" : pCadastro == "Proprietario" ? "CnpjCpf" : pCadastro == "Motorista" ? "CPF" : "placa");
            bool valido = pCadastro == "Veiculo" ? Conferir.Placa(chave) : pCadastro == "Motorista" ? Conferir.Cpf(chave) : Conferir.CpfCnpj(chave);
            if (!valido)
            {
                return string.Format("{0} com documento inválido: {1}", pCadastro, chave);
            }
            if (pCadastro == "Veiculo" && !string.IsNullOrEmpty(Texto(pEnvio, "CPFCNPJProprietario")) && !Cadastrado("Proprietario", Texto(pEnvio, "CPFCNPJProprietario")))
            {
                return "Proprietário " + Texto(pEnvio, "CPFCNPJProprietario") + " do veículo " + chave + " não integrado.";
            }
            if (!lstCadastros.ContainsKey(pCadastro))
            {
                lstCadastros[pCadastro] = new HashSet<string>();
            }
            lstCadastros[pCadastro].Add(chave);
            return null;
        }

        private string IncluirViagem(Dictionary<string, object> pEnvio, Dictionary<string, object> pRetorno)
        {
            string controle = Texto(pEnvio, "CNPJEmpresa") + "/" + Texto(pEnvio, "numeroControle");
            if (lstControles.ContainsKey(controle))
            {
                return string.Format("Viagem de número de controle {0} já integrada: id {1}.", Texto(pEnvio, "numeroControle"), lstControles[controle]);
            }
            if (!Cadastrado("Veiculo", Texto(pEnvio, "placa")))
            {
                return "Veículo " + Texto(pEnvio, "placa") + " não integrado.";
            }
            if (!Cadastrado("Motorista", Texto(pEnvio, "CPFMotorista")))
            {
                return "Motorista " + Texto(pEnvio, "CPFMotorista") + " não integrado.";
            }
            var eventos = Eventos(pEnvio).Select(x => new Evento { Id = ++nUltimoId, NumeroControle = Texto(x, "numeroControle"), Valor = Convert.ToDecimal(x["valorPagamento"]), Status = Convert.ToInt32(x["status"]) }).ToList();
            if (eventos.Count == 0 || eventos.Any(x => x.Valor <= 0))
            {
                return "A viagem deve ter eventos de pagamento com valor.";
            }
            long id = ++nUltimoId;
            lstViagens[id] = eventos;
            lstControles[controle] = id;
            pRetorno["objeto"] = new { idViagem = id, eventos = eventos.Select(x => new { idViagemEvento = x.Id, token = x.Token }) };
            return null;
        }

        /// <summary>
        /// Liquida (baixa) os eventos informados de uma viagem já integrada, devolvendo o token de cada pagamento.
        /// </summary>
        private string LiquidarViagem(Dictionary<string, object> pEnvio, Dictionary<string, object> pRetorno)
        {
            List<Evento> viagem;
            if (!lstViagens.TryGetValue(Convert.ToInt64(pEnvio["idViagem"]), out viagem))
            {
                return "Viagem " + Texto(pEnvio, "idViagem") + " não encontrada.";
            }
            var liquidar = new List<Evento>();
            foreach (var item in Eventos(pEnvio))
            {
                var evento = viagem.FirstOrDefault(x => x.Id.ToString() == Texto(item, "idViagemEvento"));
                if (evento == null)
                {
                    return "Evento " + Texto(item, "idViagemEvento") + " não pertence à viagem " + Texto(pEnvio, "idViagem") + ".";
                }
                if (evento.Status == Baixado)
                {
                    return string.Format("Parcela {0} (evento {1}) já liquidada: pagamento {2}.", evento.NumeroControle, evento.Id, evento.Token);
                }
                liquidar.Add(evento);
            }
            if (liquidar.Count == 0)
            {
                return "Nenhum evento informado para liquidar.";
            }
            liquidar.ForEach(x =>
            {
                x.Status = Baixado;
                x.Token = "PGT" + x.Id + x.NumeroControle;
            });
            pRetorno["objeto"] = new { idViagem = pEnvio["idViagem"], eventos = liquidar.Select(x => new { idViagemEvento = x.Id, token = x.Token }) };
            return null;
        }

        private bool Cadastrado(string pCadastro, string pChave)
        {
            return pChave != null && lstCadastros.ContainsKey(pCadastro) && lstCadastros[pCadastro].Contains(pChave);
        }

        private static IEnumerable<Dictionary<string, object>> Eventos(Dictionary<string, object> pEnvio)
        {
            object eventos;
            return pEnvio.TryGetValue("viagemEventos", out eventos) && eventos != null ? ((IEnumerable)eventos).Cast<Dictionary<string, object>>() : new Dictionary<string, object>[0];
        }

        private static string Texto(Dictionary<string, object> pEnvio, string pCampo)
        {
            object valor;
            return pEnvio.TryGetValue(pCampo, out valor) && valor != null ? Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture) : null;
        }
    }
}
