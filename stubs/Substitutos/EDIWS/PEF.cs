// Substituto do serviço PEF do EDIWS do fabricante (DrateVio/EDIWS/PEF.asmx), que leva os contratos de frete (CIOT), os
// pagamentos avulsos e as parcelas às administradoras de pagamento eletrônico de frete, e consulta vale-pedágio, TAG e
// RNTRC. Aqui as respostas vêm das requisições: o substituto guarda, enquanto estiver no ar, os contratos e as parcelas
// que recebeu e recusa o que a situação deles não permite (contrato não enviado ou já cancelado, parcela já paga, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.EDIWS
{
    public class PEF : IServico
    {
        /// <summary>
        /// Situações de contrato e de parcela.
        /// </summary>
        private const string Enviado = "Enviado", Liberado = "Liberado", Interrompido = "Interrompido", Cancelado = "Cancelado", Encerrado = "Encerrado";
        private const int Pendente = 1, Liberada = 2, Paga = 3, ParcelaCancelada = 4, EmProcessamento = 5;

        private class DadosContrato
        {
            public string Situacao;
            public bool Avulso;
            public string Ciot;
            public string Protocolo;
            public int Alteracoes;
        }

        private class DadosParcela
        {
            public int Situacao = Pendente;
            public DateTime? DataPagamento;
        }

        private readonly Dictionary<string, DadosContrato> lstContratos = new Dictionary<string, DadosContrato>();
        private readonly Dictionary<string, DadosParcela> lstParcelas = new Dictionary<string, DadosParcela>();
        private readonly Dictionary<string, string> lstRotas = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> lstTags = new Dictionary<string, string[]>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/PEF.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            lock (this)
            {
                switch (soap.Operacao)
                {
                    case "EnviarContratoFrete":
                    case "EnviarPagamentoAvulso":
                        Responder(pContexto, soap, "RetornoWSDrateVio", Enviar(p, soap.Operacao == "EnviarPagamentoAvulso"));
                        break;
                    case "EnviarContratosFretePendentes":
                        Responder(pContexto, soap, "RetornoWSDrateVio", EnviarPendentes(p));
                        break;
                    case "CancelarContratoFrete":
                    case "InterromperContratoFrete":
                    case "LiberarViagemContratoFrete":
                    case "ConsultarContratoFrete":
                    case "AtualizarContratoFrete":
                    case "EncerrarContratoFrete":
                    case "RetificarContratoFrete":
                    case "AlterarValoresContratoFrete":
                    case "ContratoFretePDF":
                        Responder(pContexto, soap, "RetornoWSDrateVio", OperarContrato(soap.Operacao, p));
                        break;
                    case "ImportarOperacao":
                    case "ImportarConciliacaoFinanceira":
                        Responder(pContexto, soap, "RetornoWSDrateVio", Importar(soap.Operacao, p));
                        break;
                    case "AlterarSituacaoParcela":
                    case "PagarParcela":
                    case "ConsultarSituacaoParcela":
                    case "AtualizarSituacaoParcela":
                        Responder(pContexto, soap, "RetornoWSDrateVio", OperarParcela(soap.Operacao, p));
                        break;
                    case "PagarParcelasMarcadas":
                    case "AtualizarSituacaoParacelasEmProcessamento":
                        Responder(pContexto, soap, "RetornoWSDrateVio", ProcessarParcelas(soap.Operacao, p));
                        break;
                    case "VerificaStatusParcelaAdiantamentosEfetivados":
                        int pagas = lstParcelas.Count(x => x.Key.StartsWith(Chave(p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pUnidade"]) + "/") && x.Value.Situacao == Paga);
                        Responder(pContexto, soap, "RetornoWSDrateVio", new[] { Retorno(true, pagas + " adiantamento(s) efetivado(s) na unidade " + Chave(p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pUnidade"]) + ".") });
                        break;
                    case "BuscarValorValePedagio":
                    case "IncluirRota":
                    case "ConsultarRNTRC":
                        Responder(pContexto, soap, "RetornoWSRoterizacao", new[] { Roterizar(soap.Operacao, p) });
                        break;
                    case "ConsultarTagPedagio":
                    case "IncluirAdesaoTagPedagio":
                        Responder(pContexto, soap, "RetornoWSTag", new[] { Tag(soap.Operacao, p) });
                        break;
                    default:
                        soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                        break;
                }
            }
        }

        private List<Tuple<string, object>> Enviar(Dictionary<string, string> p, bool pAvulso)
        {
            string chave = Chave(p["pGrupo"], p["pEmpresa"], p["pSequenciaPEF"]);
            if (long.Parse(p["pSequenciaPEF"]) <= 0)
            {
                return Retorno(false, "Sequência do PEF inválida: " + p["pSequenciaPEF"]);
            }
            DadosContrato contrato;
            if (lstContratos.TryGetValue(chave, out contrato) && contrato.Situacao != Cancelado)
            {
                return Retorno(false, string.Format("{0} {1} já enviado à administradora ({2}).", contrato.Avulso ? "Pagamento avulso" : "Contrato", chave, contrato.Situacao));
            }
            contrato = new DadosContrato { Situacao = Enviado, Avulso = pAvulso, Protocolo = Protocolo(chave, "E") };
            if (!pAvulso)
            {
                string numero = (p["pGrupo"] + p["pEmpresa"] + p["pSequenciaPEF"]).PadLeft(11, '0');
                contrato.Ciot = numero.Substring(numero.Length - 11) + numero.Sum(c => c - '0') % 10;
            }
            lstContratos[chave] = contrato;
            var retorno = Retorno(true, string.Format("{0} {1} enviado à administradora, protocolo {2}{3}.", pAvulso ? "Pagamento avulso" : "Contrato de frete", chave, contrato.Protocolo, pAvulso ? "" : ", CIOT " + contrato.Ciot));
            retorno.Add(Tuple.Create("NumeroProtocolo", (object)contrato.Protocolo));
            retorno.Add(Tuple.Create("IdViagemAdministradora", (object)contrato.Protocolo.Substring(1)));
            if (!pAvulso)
            {
                retorno.Add(Tuple.Create("NumeroCIOT", (object)contrato.Ciot));
            }
            return Contrato(retorno, p);
        }

        private IEnumerable<List<Tuple<string, object>>> EnviarPendentes(Dictionary<string, string> p)
        {
            string prefixo = Chave(p["pGrupo"], p["pEmpresa"]) + "/";
            return lstContratos.Where(x => x.Key.StartsWith(prefixo) && x.Value.Situacao == Enviado).ToList()
                .Select(x =>
                {
                    x.Value.Situacao = Liberado;
                    return Retorno(true, string.Format("Contrato {0} pendente de liberação reenviado pelo usuário {1}: viagem liberada.", x.Key, p["pCodigoUsuario"]));
                }).ToList();
        }

        private List<Tuple<string, object>> OperarContrato(string pOperacao, Dictionary<string, string> p)
        {
            string chave = Chave(p["pGrupo"], p["pEmpresa"], p["pSequenciaPEF"]);
            DadosContrato contrato;
            if (!lstContratos.TryGetValue(chave, out contrato))
            {
                return Retorno(false, "Contrato " + chave + " não foi enviado à administradora.");
            }
            if (pOperacao != "ConsultarContratoFrete" && pOperacao != "ContratoFretePDF" && (contrato.Situacao == Cancelado || contrato.Situacao == Encerrado))
            {
                return Retorno(false, string.Format("Contrato {0} {1}: operação {2} não permitida.", chave, contrato.Situacao.ToLower(), pOperacao));
            }
            var retorno = Retorno(true, "");
            switch (pOperacao)
            {
                case "CancelarContratoFrete":
                    if (p["pMotivoCancelamento"].Trim().Length < 15)
                    {
                        return Retorno(false, "O motivo do cancelamento deve ter ao menos 15 caracteres.");
                    }
                    contrato.Situacao = Cancelado;
                    retorno.Add(Tuple.Create("NumeroCancelamento", (object)Protocolo(chave, "C")));
                    break;
                case "InterromperContratoFrete":
                    if (contrato.Situacao == Interrompido || string.IsNullOrWhiteSpace(p["pMotivoInterromper"]))
                    {
                        return Retorno(false, contrato.Situacao == Interrompido ? "Contrato " + chave + " já interrompido." : "Informe o motivo da interrupção.");
                    }
                    contrato.Situacao = Interrompido;
                    break;
                case "LiberarViagemContratoFrete":
                    if (contrato.Situacao != Enviado)
                    {
                        return Retorno(false, string.Format("Viagem do contrato {0} não pode ser liberada: situação {1}.", chave, contrato.Situacao));
                    }
                    contrato.Situacao = Liberado;
                    break;
                case "EncerrarContratoFrete":
                    contrato.Situacao = Encerrado;
                    retorno.Add(Tuple.Create("NumeroEncerramento", (object)Protocolo(chave, "F")));
                    break;
                case "AtualizarContratoFrete":
                case "RetificarContratoFrete":
                case "AlterarValoresContratoFrete":
                    contrato.Alteracoes++;
                    retorno.Add(Tuple.Create("NumeroProtocolo", (object)Protocolo(chave, "R" + contrato.Alteracoes)));
                    break;
                case "ContratoFretePDF":
                    retorno.Add(Tuple.Create("EFretePdf", (object)Convert.ToBase64String(CrystalDecisions.CrystalReports.Engine.ReportDocument.Pdf(new List<string> { string.Format("Contrato de frete {0} - documento {1} - CIOT {2} - {3}", chave, p["pDocumentoViagem"], contrato.Ciot, contrato.Situacao) }))));
                    break;
            }
            retorno[1] = Tuple.Create("MensagemCompleta", (object)string.Format("{0}: contrato {1} {2}.", pOperacao, chave, contrato.Situacao.ToLower()));
            retorno.Add(Tuple.Create("CodigoSituacaoAdministradora", (object)contrato.Situacao));
            retorno.Add(Tuple.Create("NumeroCIOT", (object)contrato.Ciot));
            return Contrato(retorno, p);
        }

        private List<Tuple<string, object>> Importar(string pOperacao, Dictionary<string, string> p)
        {
            string prefixo = Chave(p["pGrupo"], p["pEmpresa"]) + "/";
            if (pOperacao == "ImportarOperacao")
            {
                return Retorno(true, string.Format("{0} operação(ões) da administradora {1} importada(s).", lstContratos.Count(x => x.Key.StartsWith(prefixo)), p["pAdministradoraPEF"]));
            }
            DateTime data = DateTime.Parse(p["pDataConsulta"], CultureInfo.InvariantCulture).Date;
            if (data > DateTime.Today)
            {
                return Retorno(false, "Data de consulta futura: " + data.ToString("dd/MM/yyyy"));
            }
            return Retorno(true, string.Format("Conciliação de {0} da administradora {1} importada pelo usuário {2}: {3} parcela(s) paga(s).", data.ToString("dd/MM/yyyy"),
                p["pAdministradoraPEF"], p["pUsuario"], lstParcelas.Count(x => x.Key.StartsWith(prefixo) && x.Value.DataPagamento == data)));
        }

        private List<Tuple<string, object>> OperarParcela(string pOperacao, Dictionary<string, string> p)
        {
            string chave = Chave(p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pUnidade"], p["pSequencia"]);
            DadosParcela parcela;
            bool existe = lstParcelas.TryGetValue(chave, out parcela);
            if (!existe && (pOperacao == "ConsultarSituacaoParcela" || pOperacao == "AtualizarSituacaoParcela"))
            {
                return Retorno(false, "Parcela " + chave + " não encontrada na administradora.");
            }
            parcela = parcela ?? new DadosParcela();
            if ((pOperacao == "PagarParcela" || pOperacao == "AlterarSituacaoParcela") && (parcela.Situacao == Paga || parcela.Situacao == ParcelaCancelada))
            {
                return Parcela(Retorno(false, string.Format("Parcela {0} já {1}.", chave, parcela.Situacao == Paga ? "paga em " + parcela.DataPagamento.Value.ToString("dd/MM/yyyy") : "cancelada")), p, parcela);
            }
            string mensagem;
            switch (pOperacao)
            {
                case "PagarParcela":
                    parcela.Situacao = Paga;
                    parcela.DataPagamento = DateTime.Today;
                    mensagem = "Parcela " + chave + " paga.";
                    break;
                case "AlterarSituacaoParcela":
                    parcela.Situacao = int.Parse(p["pSituacaoParcela"]);
                    mensagem = "Situação da parcela " + chave + " alterada para " + parcela.Situacao + ".";
                    break;
                default:
                    mensagem = "Parcela " + chave + " na situação " + parcela.Situacao + ".";
                    break;
            }
            lstParcelas[chave] = parcela;
            return Parcela(Retorno(true, mensagem), p, parcela);
        }

        /// <summary>
        /// Paga as parcelas liberadas (marcadas) da unidade, ou conclui as que estão em processamento.
        /// </summary>
        private IEnumerable<List<Tuple<string, object>>> ProcessarParcelas(string pOperacao, Dictionary<string, string> p)
        {
            string prefixo = Chave(p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pUnidade"]) + "/";
            int situacao = pOperacao == "PagarParcelasMarcadas" ? Liberada : EmProcessamento;
            return lstParcelas.Where(x => x.Key.StartsWith(prefixo) && x.Value.Situacao == situacao).ToList().Select(x =>
            {
                x.Value.Situacao = Paga;
                x.Value.DataPagamento = DateTime.Today;
                var parametros = new Dictionary<string, string>(p) { ["pSequencia"] = x.Key.Substring(prefixo.Length) };
                return Parcela(Retorno(true, pOperacao == "PagarParcelasMarcadas" ? "Parcela " + x.Key + " marcada pelo usuário " + p["pUsuarioMark"] + " paga." : "Parcela " + x.Key + " processada: paga."), parametros, x.Value);
            }).ToList();
        }

        private List<Tuple<string, object>> Roterizar(string pOperacao, Dictionary<string, string> p)
        {
            if (pOperacao == "ConsultarRNTRC")
            {
                string documento = p["pCodigoCadastro"];
                if (!Conferir.CpfCnpj(documento))
                {
                    return Retorno(false, "CNPJ/CPF inválido: " + documento);
                }
                var antt = Retorno(true, "RNTRC do transportador " + documento + " consultado na administradora " + p["pAdministradora"] + ".");
                antt.Add(Tuple.Create("AnttNome", (object)("TRANSPORTADOR " + documento)));
                antt.Add(Tuple.Create("AnttRntrcSituacao", (object)"ATIVO"));
                antt.Add(Tuple.Create("AnttRntrcValidade", (object)DateTime.Today.AddYears(1).ToString("dd/MM/yyyy")));
                antt.Add(Tuple.Create("AnttRntrcTipo", (object)(documento.Length == 11 ? "TAC" : "ETC")));
                antt.Add(Tuple.Create("AnttRntrcEquiparadoTac", (object)(documento.Length == 11 ? "S" : "N")));
                return antt;
            }
            string rota = Chave(p["pGrupo"], p["pEmpresa"], p["pFilial"], p["pUnidade"], p["pTrajeto"], p["pAdministradora"]);
            int trajeto = int.Parse(p["pTrajeto"]);
            if (trajeto <= 0)
            {
                return Retorno(false, "Trajeto inválido: " + trajeto);
            }
            if (pOperacao == "IncluirRota")
            {
                string id;
                bool existia = lstRotas.TryGetValue(rota, out id);
                id = id ?? (900000 + lstRotas.Count + 1).ToString();
                lstRotas[rota] = id;
                var incluida = Retorno(true, string.Format("Rota do trajeto {0} {1} na administradora {2}: id {3}.", trajeto, existia ? "já incluída" : "incluída", p["pAdministradora"], id));
                incluida.Add(Tuple.Create("RotaID", (object)id));
                return incluida;
            }
            int eixos;
            if (!int.TryParse(p["pCategoriaVeiculo"], out eixos) || eixos < 2 || eixos > 9)
            {
                return Retorno(false, "Categoria de veículo inválida (número de eixos de 2 a 9): " + p["pCategoriaVeiculo"]);
            }
            int km = 80 + trajeto * 37 % 900;
            int vezes = p["pIdaVolta"] == "1" ? 2 : 1;
            decimal valor = km / 120 * eixos * 5.90m * vezes;
            var retorno = Retorno(true, string.Format("Vale-pedágio do trajeto {0} ({1}), {2} eixos{3}: {4} km, R$ {5:0.00}.", trajeto, p["pCaminho"], eixos, vezes == 2 ? ", ida e volta" : "", km * vezes, valor));
            retorno.Add(Tuple.Create("PedagioKm", (object)(km * vezes).ToString()));
            retorno.Add(Tuple.Create("PedagioValor", (object)valor.ToString("0.00", CultureInfo.InvariantCulture)));
            string rotaId;
            if (lstRotas.TryGetValue(rota, out rotaId))
            {
                retorno.Add(Tuple.Create("RotaID", (object)rotaId));
            }
            return retorno;
        }

        private List<Tuple<string, object>> Tag(string pOperacao, Dictionary<string, string> p)
        {
            string placa = p["pPlaca"], tag = p["pNumeroTag"], favorecido = p["pCodigoCadastro"];
            if (!string.IsNullOrEmpty(placa) && !Conferir.Placa(placa))
            {
                return Retorno(false, "Placa inválida: " + placa);
            }
            if (pOperacao == "IncluirAdesaoTagPedagio")
            {
                if (!Conferir.CpfCnpj(favorecido) || string.IsNullOrEmpty(placa) || string.IsNullOrEmpty(tag) || !tag.All(char.IsDigit))
                {
                    return Retorno(false, "Adesão recusada: informe o CNPJ/CPF do favorecido, a placa e o número (só dígitos) da TAG.");
                }
                string[] aderida;
                if (lstTags.TryGetValue(tag, out aderida) && aderida[0] != placa)
                {
                    return Retorno(false, "TAG " + tag + " já aderida à placa " + aderida[0] + ".");
                }
                lstTags[tag] = new[] { placa, favorecido, p["pCategoriaVeiculo"], DateTime.Today.ToString("dd/MM/yyyy") };
            }
            var tags = lstTags.Where(x => (string.IsNullOrEmpty(tag) || x.Key == tag) && (string.IsNullOrEmpty(placa) || x.Value[0] == placa)).ToList();
            if (tags.Count == 0)
            {
                return Retorno(false, "Nenhuma TAG encontrada para a TAG " + tag + " / placa " + placa + ".");
            }
            var retorno = Retorno(true, string.Format("{0} TAG(s) {1} na administradora {2}.", tags.Count, pOperacao == "IncluirAdesaoTagPedagio" ? "aderida(s)" : "encontrada(s)", p["pAdministradora"]));
            retorno.Add(Tuple.Create("FavorecidoDocumentoNumero", (object)tags[0].Value[1]));
            retorno.Add(Tuple.Create("FavorecidoNome", (object)("FAVORECIDO " + tags[0].Value[1])));
            retorno.AddRange(tags.Select(x => Tuple.Create("Tag", (object)new[]
            {
                Tuple.Create("AdesaoData", (object)x.Value[3]), Tuple.Create("AdesaoStatus", (object)"ATIVA"), Tuple.Create("TagNumero", (object)x.Key),
                Tuple.Create("TagPlaca", (object)x.Value[0]), Tuple.Create("TagStatus", (object)"ATIVA"), Tuple.Create("ValepedagioIndicador", (object)"S")
            })));
            return retorno;
        }

        /// <summary>
        /// Campos comuns do retorno: sucesso (com a situação do envio: "0" enviado, "2" erro) e mensagem.
        /// </summary>
        private static List<Tuple<string, object>> Retorno(bool pSucesso, string pMensagem)
        {
            return new List<Tuple<string, object>>
            {
                Tuple.Create("Sucesso", (object)pSucesso), Tuple.Create("MensagemCompleta", (object)pMensagem),
                Tuple.Create("SituacaoEnvio", (object)(pSucesso ? "0" : "2")), Tuple.Create("Erro", (object)!pSucesso)
            };
        }

        private static List<Tuple<string, object>> Contrato(List<Tuple<string, object>> pRetorno, Dictionary<string, string> p)
        {
            pRetorno.Add(Tuple.Create("GrupoPEF", (object)p["pGrupo"]));
            pRetorno.Add(Tuple.Create("EmpresaPEF", (object)p["pEmpresa"]));
            pRetorno.Add(Tuple.Create("SequenciaPEF", (object)p["pSequenciaPEF"]));
            return pRetorno;
        }

        private static List<Tuple<string, object>> Parcela(List<Tuple<string, object>> pRetorno, Dictionary<string, string> p, DadosParcela pParcela)
        {
            pRetorno.Add(Tuple.Create("GrupoParcela", (object)p["pGrupo"]));
            pRetorno.Add(Tuple.Create("EmpresaParcela", (object)p["pEmpresa"]));
            pRetorno.Add(Tuple.Create("FilialParcela", (object)p["pFilial"]));
            pRetorno.Add(Tuple.Create("UnidadeParcela", (object)p["pUnidade"]));
            pRetorno.Add(Tuple.Create("SequenciaParcela", (object)p["pSequencia"]));
            pRetorno.Add(Tuple.Create("CodigoSituacaoAdministradora", (object)pParcela.Situacao.ToString()));
            if (pParcela.DataPagamento.HasValue)
            {
                pRetorno.Add(Tuple.Create("DataPagamentoParcela", (object)pParcela.DataPagamento.Value.ToString("dd/MM/yyyy")));
            }
            return pRetorno;
        }

        private static string Chave(params string[] pPartes)
        {
            return string.Join("/", pPartes);
        }

        private static string Protocolo(string pChave, string pTipo)
        {
            return pTipo + Math.Abs((pChave + pTipo).Aggregate(17L, (h, c) => (h * 31 + c) % 1000000007L)).ToString().PadLeft(10, '0');
        }

        /// <summary>
        /// Responde &lt;OperacaoResponse&gt;&lt;OperacaoResult&gt;: um retorno com os campos ou, nas operações que devolvem
        /// lista, um elemento pTipo por item.
        /// </summary>
        private static void Responder(HttpListenerContext pContexto, Soap pSoap, string pTipo, IEnumerable<List<Tuple<string, object>>> pItens)
        {
            var itens = pItens.ToList();
            bool lista = pSoap.Operacao == "EnviarContratosFretePendentes" || pSoap.Operacao == "PagarParcelasMarcadas" || pSoap.Operacao == "AtualizarSituacaoParacelasEmProcessamento";
            pSoap.ResponderConteudo(pContexto, lista ? itens.Select(x => new XElement(pSoap.Namespace + pTipo, Campos(pSoap.Namespace, x))) : Campos(pSoap.Namespace, itens[0]));
        }

        private static void Responder(HttpListenerContext pContexto, Soap pSoap, string pTipo, List<Tuple<string, object>> pRetorno)
        {
            Responder(pContexto, pSoap, pTipo, new[] { pRetorno });
        }

        private static IEnumerable<XElement> Campos(XNamespace pNamespace, IEnumerable<Tuple<string, object>> pCampos)
        {
            return pCampos.Where(x => x.Item2 != null).Select(x => new XElement(pNamespace + x.Item1,
                x.Item2 is Tuple<string, object>[] ? (object)Campos(pNamespace, (Tuple<string, object>[])x.Item2) : x.Item2 is bool ? ((bool)x.Item2 ? "true" : "false") : x.Item2));
        }
    }
}
