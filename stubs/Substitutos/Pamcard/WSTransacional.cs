// Substituto do WSTransacional da Pamcard (GPS/Pamcary, sistemapamcard/services/WSTransacional): uma operação SOAP
// execute com o contexto (InsertTrip, UpdateParcelStatus, PayParcel, FindParcelStatus) e campos chave/valor. Aqui as
// viagens incluídas ficam guardadas enquanto o substituto estiver no ar; cada chamada é conferida contra elas e contra
// os campos enviados (CNPJ do contratante, cartão, placa, parcelas), e a parcela já paga é recusada.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.Pamcard
{
    public class WSTransacional : IServico
    {
        /// <summary>
        /// Situações da parcela: 1 pendente, 3 paga (pedida pelo UpdateParcelStatus; o PayParcel efetiva), 4 cancelada.
        /// </summary>
        private const string Pendente = "1", Liberada = "3", Cancelada = "4";

        private class Viagem
        {
            public string Contratante;
            public string IdCliente;
            public Dictionary<string, string> Parcelas = new Dictionary<string, string>();
            public Dictionary<string, DateTime> Pagas = new Dictionary<string, DateTime>();
        }

        private readonly Dictionary<long, Viagem> lstViagens = new Dictionary<long, Viagem>();

        public string[] Caminhos => new[] { "/sistemapamcard/services/WSTransacional" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var requisicao = soap.Corpo.Element("arg0");
            string contexto = requisicao.Element("context").Value;
            var campos = requisicao.Elements("fields").ToDictionary(x => x.Element("key").Value, x => x.Element("value")?.Value ?? "");
            var retorno = new List<Tuple<string, string>>();
            string erro;
            lock (this)
            {
                switch (contexto)
                {
                    case "InsertTrip":
                        erro = IncluirViagem(campos, retorno);
                        break;
                    case "UpdateParcelStatus":
                    case "PayParcel":
                    case "FindParcelStatus":
                        erro = OperarParcela(contexto, campos, retorno);
                        break;
                    default:
                        erro = "Contexto desconhecido: " + contexto;
                        break;
                }
            }
            retorno.Insert(0, Tuple.Create("mensagem.codigo", erro == null ? "0" : "1"));
            retorno.Insert(1, Tuple.Create("mensagem.descricao", erro ?? contexto + " realizado com sucesso."));
            soap.ResponderElementos(pContexto, retorno.Select(x => new XElement("return", new XElement("key", x.Item1), new XElement("value", x.Item2))).ToArray());
        }

        private string IncluirViagem(Dictionary<string, string> pCampos, List<Tuple<string, string>> pRetorno)
        {
            string contratante = Campo(pCampos, "viagem.contratante.documento.numero"), idCliente = Campo(pCampos, "viagem.id.cliente");
            if (!Conferir.Cnpj(contratante))
            {
                return "CNPJ do contratante inválido: " + contratante;
            }
            if (string.IsNullOrEmpty(idCliente))
            {
                return "Informe o id do cliente da viagem (viagem.id.cliente).";
            }
            var existente = lstViagens.FirstOrDefault(x => x.Value.Contratante == contratante && x.Value.IdCliente == idCliente);
            if (existente.Value != null)
            {
                return string.Format("Viagem do cliente {0} já incluída: viagem.id {1}.", idCliente, existente.Key);
            }
            if (!Conferir.Placa(Campo(pCampos, "viagem.veiculo.placa")))
            {
                return "Placa do veículo inválida: " + Campo(pCampos, "viagem.veiculo.placa");
            }
            if (!Conferir.Cartao(Campo(pCampos, "viagem.cartao.numero")))
            {
                return "Número de cartão inválido: " + Campo(pCampos, "viagem.cartao.numero");
            }
            int quantidade;
            int.TryParse(Campo(pCampos, "viagem.parcela.qtde"), out quantidade);
            var viagem = new Viagem { Contratante = contratante, IdCliente = idCliente };
            for (int i = 1; i <= quantidade; i++)
            {
                string numero = Campo(pCampos, "viagem.parcela" + i + ".numero.cliente");
                decimal valor;
                if (string.IsNullOrEmpty(numero) || !decimal.TryParse(Campo(pCampos, "viagem.parcela" + i + ".valor"), NumberStyles.Number, CultureInfo.InvariantCulture, out valor) || valor <= 0)
                {
                    return string.Format("Parcela {0} sem número do cliente ou com valor inválido.", i);
                }
                viagem.Parcelas[numero] = Campo(pCampos, "viagem.parcela" + i + ".status.id") == Cancelada ? Cancelada : Pendente;
            }
            if (viagem.Parcelas.Count == 0)
            {
                return "A viagem deve ter ao menos uma parcela (viagem.parcela.qtde).";
            }
            long id = 70000000 + lstViagens.Count + 1;
            lstViagens[id] = viagem;
            pRetorno.Add(Tuple.Create("viagem.id", id.ToString()));
            pRetorno.Add(Tuple.Create("viagem.digito", (id % 9).ToString()));
            pRetorno.Add(Tuple.Create("viagem.parcela.status.id", Pendente));
            return null;
        }

        private string OperarParcela(string pContexto, Dictionary<string, string> pCampos, List<Tuple<string, string>> pRetorno)
        {
            string contratante = Campo(pCampos, "viagem.contratante.documento.numero"), idCliente = Campo(pCampos, "viagem.id.cliente");
            string numero = Campo(pCampos, pContexto == "FindParcelStatus" ? "viagem.parcela.numero.cliente" : "viagem.parcela1.numero.cliente");
            long id;
            Viagem viagem = long.TryParse(Campo(pCampos, "viagem.id"), out id) ? (lstViagens.ContainsKey(id) ? lstViagens[id] : null)
                : lstViagens.Values.FirstOrDefault(x => x.Contratante == contratante && x.IdCliente == idCliente);
            if (viagem == null || viagem.Contratante != contratante)
            {
                return string.Format("Viagem {0} (cliente {1}) não encontrada para o contratante {2}.", Campo(pCampos, "viagem.id"), idCliente, contratante);
            }
            if (numero == null || !viagem.Parcelas.ContainsKey(numero))
            {
                return "Parcela " + numero + " não encontrada na viagem.";
            }
            if (viagem.Pagas.ContainsKey(numero))
            {
                pRetorno.Add(Tuple.Create("viagem.parcela.pagamento.data", viagem.Pagas[numero].ToString("dd/MM/yyyy")));
            }
            if (pContexto != "FindParcelStatus" && viagem.Pagas.ContainsKey(numero))
            {
                return string.Format("Parcela {0} já paga em {1:dd/MM/yyyy}.", numero, viagem.Pagas[numero]);
            }
            switch (pContexto)
            {
                case "UpdateParcelStatus":
                    if (viagem.Parcelas[numero] == Cancelada)
                    {
                        return "Parcela " + numero + " cancelada.";
                    }
                    viagem.Parcelas[numero] = Campo(pCampos, "viagem.parcela1.status.id") ?? viagem.Parcelas[numero];
                    break;
                case "PayParcel":
                    if (viagem.Parcelas[numero] != Liberada)
                    {
                        return "Parcela " + numero + " não liberada para pagamento (situação " + viagem.Parcelas[numero] + ").";
                    }
                    viagem.Pagas[numero] = DateTime.Today;
                    pRetorno.Add(Tuple.Create("viagem.parcela.pagamento.data", DateTime.Today.ToString("dd/MM/yyyy")));
                    break;
            }
            pRetorno.Add(Tuple.Create("viagem.parcela.status.id", viagem.Parcelas[numero]));
            return null;
        }

        private static string Campo(Dictionary<string, string> pCampos, string pChave)
        {
            string valor;
            return pCampos.TryGetValue(pChave, out valor) ? valor : null;
        }
    }
}
