/*
 * Calls the maps service directly to check distance, geofence and route-ordering results against
 * fixed city coordinates. The constructor calls Apontar with the geocode and directions setting
 * names for row id = 1 before any test runs. The service is built with three null constructor
 * arguments, and these methods run without them. Assertions pin distances to a range and pin the
 * returned point lists to exact JSON text, counts and orders.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Repositorio.Entidades.SolreZo.Mapas;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Mapas (sem serviço na API): distâncias, cerca eletrônica e roteirização pelas APIs Directions do Google
    /// (GoogleMapsApi e consulta direta), no substituto.
    /// </summary>
    public class MapasTestes : TestesServicosDeFora
    {
        /// <summary>
        /// Coordinates have at most four decimals so they come back unchanged in the geofence JSON.
        /// Florianópolis longitude -48.5480 is expected as -48.548 because the serializer drops the
        /// trailing zero.
        /// </summary>
        private const double SaoPauloLat = -23.5505, SaoPauloLng = -46.6333, CuritibaLat = -25.4284, CuritibaLng = -49.2733;
        private const double FlorianopolisLat = -27.5954, FlorianopolisLng = -48.5480, PortoAlegreLat = -30.0346, PortoAlegreLng = -51.2177;

        private readonly Repositorio.Services.SolreZo.Mapas mapas = new Repositorio.Services.SolreZo.Mapas(null, null, null);

        public MapasTestes()
        {
            // Runs once per test, since xUnit constructs the class again for each fact.
            Apontar("googleapigeocode", "urlgoogleapidirections", "id = 1");
        }

        [Fact]
        public void CalculoDistanciaPontosMedeCadaTrechoAPartirDoSegundoPonto()
        {
            // Each entry's distance is measured from the previous entry. The first entry gets 0,
            // and São Paulo after Curitiba gets the Curitiba–São Paulo leg. The third entry
            // repeats São Paulo, so its leg has no road route.
            var retorno = mapas.calculoDistanciaPontos(new List<SolicitacaoCalculoDistancia>
            {
                new SolicitacaoCalculoDistancia { grupo = 1, empresa = 1, sequencia = 1, latitude = CuritibaLat, longitude = CuritibaLng },
                new SolicitacaoCalculoDistancia { grupo = 1, empresa = 1, sequencia = 2, latitude = SaoPauloLat, longitude = SaoPauloLng },
                new SolicitacaoCalculoDistancia { grupo = 1, empresa = 1, sequencia = 3, latitude = SaoPauloLat, longitude = SaoPauloLng }
            });

            Assert.Equal(0, retorno[0].distancia);
            Assert.Null(retorno[1].erro);
            // The range 420–426 tolerates small changes in the route the directions service
            // returns.
            Assert.InRange(retorno[1].distancia, 420, 426);
            // Time is distance times 60, truncated to int: a distance of 423.4 gives 25404.
            Assert.Equal((int)(retorno[1].distancia * 60), retorno[1].tempo);
            // sem rota (distância 0), o trecho volta com o erro
            Assert.Equal("0|Google cannot find road route", $"{retorno[2].distancia}|{retorno[2].erro}");
        }

        [Fact]
        public void CercaEletronicaDevolveOsPontosDoCaminho()
        {
            var retorno = mapas.cercaEletronica(new List<SolicitacaoCercaEletronica>
            {
                new SolicitacaoCercaEletronica { pontosCerca = new List<PontoCercaEletronica>
                {
                    new PontoCercaEletronica { latitude = SaoPauloLat, longitude = SaoPauloLng },
                    new PontoCercaEletronica { latitude = CuritibaLat, longitude = CuritibaLng },
                    new PontoCercaEletronica { latitude = FlorianopolisLat, longitude = FlorianopolisLng }
                } }
            });

            Assert.False(retorno[0].erro, retorno[0].mensagemErro);
            // Three input points yield ten points in the returned path. It starts at the first
            // input and ends at the last, with road points in between.
            Assert.Equal(10, Regex.Matches(retorno[0].pontos, "Latitude").Count);
            Assert.StartsWith("[{\"Latitude\":-23.5505,\"Longitude\":-46.6333}", retorno[0].pontos);
            Assert.EndsWith("{\"Latitude\":-27.5954,\"Longitude\":-48.548}]", retorno[0].pontos);
        }

        [Fact]
        public void CercaEletronicaComMaisPontosQueUmaRequisicaoPercorreTodosOsTrechos()
        {
            // Forty points step 0.05 degrees south and west. Math.Round keeps four decimals, so
            // the last point, i = 39, is -23.5505 - 1.95 = -25.5005 and -46.6333 - 1.95 =
            // -48.5833. That is the ending asserted below, and its exact text depends on the
            // rounding.
            var pontos = Enumerable.Range(0, 40).Select(i => new PontoCercaEletronica { latitude = System.Math.Round(SaoPauloLat - i * 0.05, 4), longitude = System.Math.Round(SaoPauloLng - i * 0.05, 4) }).ToList();

            var retorno = mapas.cercaEletronica(new List<SolicitacaoCercaEletronica> { new SolicitacaoCercaEletronica { pontosCerca = pontos } });

            Assert.False(retorno[0].erro, retorno[0].mensagemErro);
            Assert.StartsWith("[{\"Latitude\":-23.5505,\"Longitude\":-46.6333}", retorno[0].pontos);
            // A total of 195 path points, from the first input to the last, shows every leg across
            // all forty inputs was walked.
            Assert.Equal(195, Regex.Matches(retorno[0].pontos, "Latitude").Count);
            Assert.EndsWith("{\"Latitude\":-25.5005,\"Longitude\":-48.5833}]", retorno[0].pontos);
        }

        [Fact]
        public void RoteirizacaoTrajetoOrdenaAsEntregasPeloPercurso()
        {
            // Only the first delivery carries an origin, São Paulo. The deliveries are listed out
            // of travel order.
            var entregas = new List<PontoRoteirizacaoTrajeto>
            {
                new PontoRoteirizacaoTrajeto { latitude = FlorianopolisLat, longitude = FlorianopolisLng,
                    origem = new PontoRoteirizacaoTrajeto.PontoRoteirizacaoTrajetoOrigem { latitude = SaoPauloLat, longitude = SaoPauloLng } },
                new PontoRoteirizacaoTrajeto { latitude = CuritibaLat, longitude = CuritibaLng },
                new PontoRoteirizacaoTrajeto { latitude = PortoAlegreLat, longitude = PortoAlegreLng }
            };

            var retorno = mapas.roteirizacaoTrajeto(new List<SolicitacaoRoteirizacaoTrajeto> { new SolicitacaoRoteirizacaoTrajeto { entregas = entregas } });

            // The result is reordered to Curitiba, Florianópolis, Porto Alegre, the order met
            // going south from São Paulo, with ordem numbered 1 to 3.
            Assert.Equal(new[] { CuritibaLat, FlorianopolisLat, PortoAlegreLat }, retorno.Select(x => x.latitude));
            Assert.Equal(new[] { 1, 2, 3 }, retorno.Select(x => x.ordem));
        }

        [Fact]
        public void RoteirizacaoTrajetoV2OrdenaOsPontosEDescreveODestino()
        {
            // V2 keeps origin and destination apart from the intermediate points. Those points
            // arrive as sequenciapercurso 3 then 2.
            var retorno = mapas.RoteirizacaoTrajetoV2(new List<SolicitacaoRoteirizacaoTrajetoV2>
            {
                new SolicitacaoRoteirizacaoTrajetoV2
                {
                    retornarpontosorientacao = true,
                    origem = new SolicitacaoRoteirizacaoTrajetoV2Ponto { sequenciapercurso = 1, latitude = SaoPauloLat, longitude = SaoPauloLng },
                    destino = new SolicitacaoRoteirizacaoTrajetoV2Ponto { sequenciapercurso = 9, latitude = PortoAlegreLat, longitude = PortoAlegreLng },
                    pontos = new List<SolicitacaoRoteirizacaoTrajetoV2Ponto>
                    {
                        new SolicitacaoRoteirizacaoTrajetoV2Ponto { sequenciapercurso = 3, latitude = FlorianopolisLat, longitude = FlorianopolisLng },
                        new SolicitacaoRoteirizacaoTrajetoV2Ponto { sequenciapercurso = 2, latitude = CuritibaLat, longitude = CuritibaLng }
                    }
                }
            })[0];

            Assert.False(retorno.erro, retorno.mensagem);
            // The points come back as sequence 2 then 3 with ordem 1 and 2. Origin and destination
            // are not part of this list.
            Assert.Equal(new[] { 2, 3 }, retorno.pontos.Select(x => x.sequenciapercurso));
            Assert.Equal(new[] { 1, 2 }, retorno.pontos.Select(x => x.ordem));
            Assert.Equal("Florianópolis - SC, Brasil", retorno.pontos[1].descricao);
            Assert.Equal("Porto Alegre - RS, Brasil", retorno.destino.descricao);
            // retornarpontosorientacao = true makes the destination carry its guidance points,
            // exactly one here.
            Assert.Single(retorno.destino.pontosorientacao);
        }
    }
}
