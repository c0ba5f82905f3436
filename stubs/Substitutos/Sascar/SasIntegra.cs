// Substituto do SasIntegra da Sascar (SasIntegraWSService, SOAP), com as operações obterMacroTd50Tmcd e atualizarSenha.
// Guarda as senhas de cada usuário: a primeira chamada de um usuário define a senha; atualizarSenha troca a senha pela nova
// (ao menos 6 caracteres, diferente da atual) e outra senha qualquer é recusada. As macros do teclado (1) ou das teclas
// (0) vêm numeradas por tipo, com o nome do usuário; sem o tipo de teclado a chamada é recusada.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.Sascar
{
    public class SasIntegra : IServico
    {
        private static readonly ConcurrentDictionary<string, HashSet<string>> Senhas = new ConcurrentDictionary<string, HashSet<string>>();

        public string[] Caminhos => new[] { "/sasintegra.sascar.com.br/SasIntegra/SasIntegraWSService" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string usuario = p.ContainsKey("usuario") ? p["usuario"] : "", senha = p.ContainsKey("senha") ? p["senha"] : "";
            var senhas = Senhas.GetOrAdd(usuario, x => new HashSet<string> { senha });
            if (usuario == "" || senha == "" || !senhas.Contains(senha))
            {
                soap.Falhar(pContexto, "Usuário ou senha inválidos.");
                return;
            }

            switch (soap.Operacao)
            {
                case "obterMacroTd50Tmcd":
                    if (!p.ContainsKey("tipoTeclado"))
                    {
                        soap.Falhar(pContexto, "Informe o tipoTeclado.");
                        return;
                    }
                    bool teclado = p["tipoTeclado"] == "1";
                    string[] nomes = teclado ? new[] { "Início de viagem", "Parada", "Fim de viagem", "Abastecimento" } : new[] { "Pânico", "Início de jornada", "Fim de jornada" };
                    soap.ResponderElementos(pContexto, nomes.Select((x, i) => new XElement("return",
                        new XElement("idMacroTd50Tmcd", (teclado ? 100 : 200) + i + 1),
                        new XElement("nome", x + " (" + usuario + ")"),
                        new XElement("layout", teclado ? "TECLADO" : "TECLA"))).ToArray());
                    break;
                case "atualizarSenha":
                    string nova = p.ContainsKey("novaSenha") ? p["novaSenha"] : "";
                    if (nova.Length < 6 || nova == senha)
                    {
                        soap.Falhar(pContexto, "Não existe nova senha de login para ser atualizada.");
                        return;
                    }
                    lock (senhas)
                    {
                        senhas.Clear();
                        senhas.Add(nova);
                    }
                    soap.ResponderElementos(pContexto, new XElement("return", "Login Atualizado com Sucesso! Agora o webservice já esta pronto para utilizacao!"));
                    break;
                default:
                    soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                    break;
            }
        }
    }
}
