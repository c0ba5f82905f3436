// Substituto do serviço Fusion do EDIWS do fabricante (DrateVio/EDIWS/Fusion.asmx), que integra o SolreZo à plataforma Fusion:
// envio de entregas, clientes, motoristas e veículos, e cargas oferecidas à transportadora. Aqui a resposta vem da requisição:
// CNPJ/CPF e placa conferidos, entregas guardadas (o reenvio de uma entrega é recusado) e as cargas oferecidas
// por empresa são as que ainda não foram confirmadas; só se confirma uma carga oferecida.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class Fusion : IServico
    {
        private static readonly ConcurrentDictionary<string, bool> Enviados = new ConcurrentDictionary<string, bool>();
        private static readonly ConcurrentDictionary<long, bool> CargasOferecidas = new ConcurrentDictionary<long, bool>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/Fusion.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string erro, mensagem;
            switch (soap.Operacao)
            {
                case "EnviarEntrega":
                    erro = long.Parse(p["pID"]) <= 0 ? "Entrega inválida." : Enviados.TryAdd("entrega|" + p["pID"], true) ? null : "Entrega " + p["pID"] + " já enviada.";
                    mensagem = "Entrega " + p["pID"] + " enviada ao Fusion.";
                    break;
                case "EnviarCliente":
                case "EnviarMotorista":
                    string documento = p["pCnpjCpfCodigo"];
                    bool valido = soap.Operacao == "EnviarMotorista" ? Conferir.Cpf(documento) : documento.Length == 14 ? Conferir.Cnpj(documento) : Conferir.Cpf(documento);
                    erro = valido ? null : (soap.Operacao == "EnviarMotorista" ? "CPF" : "CNPJ/CPF") + " inválido: " + documento;
                    mensagem = (soap.Operacao == "EnviarMotorista" ? "Motorista " : "Cliente ") + documento + " enviado ao Fusion (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ").";
                    break;
                case "EnviarVeiculo":
                    erro = Conferir.Placa(p["pPlaca"]) ? null : "Placa inválida: " + p["pPlaca"];
                    mensagem = "Veículo " + p["pPlaca"] + " enviado ao Fusion (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ").";
                    break;
                case "BuscarCargas":
                    long baseCarga = long.Parse(p["pGrupo"]) * 100000 + long.Parse(p["pEmpresa"]) * 100;
                    var cargas = Enumerable.Range(1, 3).Select(x => baseCarga + x).Where(x => !CargasOferecidas.TryGetValue(x, out bool confirmada) || !confirmada).ToList();
                    cargas.ForEach(x => CargasOferecidas.TryAdd(x, false));
                    erro = null;
                    mensagem = cargas.Count + " carga(s) disponível(is): " + string.Join(", ", cargas) + ".";
                    break;
                case "ConfirmarUtilizacaoCarga":
                    long carga = long.Parse(p["pIDCarga"]);
                    bool confirmadaAntes;
                    erro = !CargasOferecidas.TryGetValue(carga, out confirmadaAntes) ? "Carga " + carga + " não oferecida."
                        : confirmadaAntes ? "Carga " + carga + " já confirmada." : null;
                    if (erro == null)
                    {
                        CargasOferecidas[carga] = true;
                    }
                    mensagem = "Utilização da carga " + carga + " confirmada.";
                    break;
                default:
                    soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                    return;
            }
            soap.Responder(pContexto, Tuple.Create("erro", (object)(erro != null)), Tuple.Create("mensagem", (object)(erro ?? mensagem)));
        }
    }
}
