/*
 * Computes road distances, electronic-fence route paths and optimised delivery orders by calling
 * the Google Directions service, with the API key and endpoint read from the database. Every
 * public entry point opens one Transacao and passes it down. Each helper that calls Google first
 * loads the key through fnc_googleapigeocode_retornar, then records the call through
 * fnc_googleapigeocode_processar before querying. Results are returned as DTO lists in which
 * failures appear as error fields or null rather than as exceptions. Shared state is limited to
 * the logger and event-log settings set up in the constructor.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.IO;
using System.Web.Script.Serialization;
using System.Web;

using GoogleMapsApi;
using GoogleMapsApi.Entities.Common;
using GoogleMapsApi.Entities.Directions.Request;
using GoogleMapsApi.Entities.Directions.Response;

using Repositorio.Entidades;
using Repositorio.Entidades.SolreZo.Mapas;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

using google = Repositorio.Entidades.SolreZo.Mapas;
using Repositorio.Entidades.Funcoes;
using Repositorio.DAL.Funcoes;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Stateless apart from the logger and settings set up in the constructor; each public method
    /// opens its own Transacao, so calls do not share a database context.
    /// </summary>
    public class Mapas
    {
        /// <summary>
        /// Event-log name and source, kept so they can be passed again to each GravarLog error call
        /// that takes an exception.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Supplies the debug, error, warning and SQL flags that decide which messages the logger
        /// writes.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Shared by every method; it is also handed to each Transacao so procedure-level messages
        /// reach the same log.
        /// </summary>
        private LogIncluir log;

        /// <summary>
        /// A null pParametroSistema is accepted and replaced by a default instance built from the
        /// same event-log settings.
        /// </summary>
        public Mapas(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // Creating a default here keeps ParametroSistema non-null, because the logger below
            // reads its log flags at once.
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }

            // Built after ParametroSistema is settled, since it needs the four log flags; the
            // logger is created once and reused for the life of the object.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Treats the list as an ordered path and gives each entry the distance and time from the
        /// entry before it, so P1, P2, P3 yields 0 for P1, dist(P1,P2) for P2 and dist(P2,P3) for
        /// P3; distance is in kilometres and time in seconds as set by getDistance.
        /// </summary>
        public List<RetornoCalculaDistanciaPontos> calculoDistanciaPontos(List<SolicitacaoCalculoDistancia> solicitacaoCalculoDistancia)
        {
            List<RetornoCalculaDistanciaPontos> retorno = new List<RetornoCalculaDistanciaPontos>() { };

            int index = 0;
            try
            {
                // One transaction serves every getDistance call, so the key and usage lookups all
                // share the same database context.
                using (var oTransacao = new Transacao())
                {
                    // Routes the transaction's procedure messages into this class's logger.
                    oTransacao.SetProcedureLog(log.GravaLog);

                    // Holds the previous entry; it is only read from the second entry on, so its
                    // initial empty value never reaches getDistance.
                    SolicitacaoCalculoDistancia ultimoPonto = new SolicitacaoCalculoDistancia() { };
                    foreach (var itemSolicitacaoCalculoDistancia in solicitacaoCalculoDistancia)
                    {
                        RetornoCalculaDistanciaPontos retornoItem = new RetornoCalculaDistanciaPontos() { };

                        // The first entry has no predecessor, so only later entries trigger a
                        // Google call; a one-item list makes no call at all.
                        if (index != 0)
                        {
                            // getDistance takes both latitudes first and then both longitudes, so
                            // the argument order here is start lat, end lat, start lon, end lon.
                            MapaDistanciaTempo retornoMapaDistanciaTempo = getDistance(oTransacao, ultimoPonto.latitude, itemSolicitacaoCalculoDistancia.latitude, ultimoPonto.longitude, itemSolicitacaoCalculoDistancia.longitude);

                            retornoItem.grupo = itemSolicitacaoCalculoDistancia.grupo;
                            retornoItem.empresa = itemSolicitacaoCalculoDistancia.empresa;
                            retornoItem.distancia = retornoMapaDistanciaTempo.distancia;
                            // ordem is not computed here; it is always 0 in this method's output.
                            retornoItem.ordem = 0;
                            retornoItem.sequencia = itemSolicitacaoCalculoDistancia.sequencia;
                            retornoItem.tempo = retornoMapaDistanciaTempo.tempo;
                            retornoItem.trajeto = itemSolicitacaoCalculoDistancia.trajeto;
                            // A failed leg still yields an entry, with distance and time 0 and the
                            // message in erro, so the output keeps one entry per input.
                            retornoItem.erro = retornoMapaDistanciaTempo.erro;
                            retorno.Add(retornoItem);
                        }
                        else
                        {
                            // The first entry gets zero distance and time and no erro text.
                            retornoItem.grupo = itemSolicitacaoCalculoDistancia.grupo;
                            retornoItem.empresa = itemSolicitacaoCalculoDistancia.empresa;
                            retornoItem.distancia = 0;
                            retornoItem.ordem = 0;
                            retornoItem.sequencia = itemSolicitacaoCalculoDistancia.sequencia;
                            retornoItem.tempo = 0;
                            retornoItem.trajeto = itemSolicitacaoCalculoDistancia.trajeto;
                            retorno.Add(retornoItem);
                        }

                        // Updated after both branches so the next entry measures from this one,
                        // including when this entry's lookup failed.
                        ultimoPonto = itemSolicitacaoCalculoDistancia;

                        index++;
                    }

                }

                return retorno;

            }
            catch (Exception ex)
            {
                // On an exception the error is logged and the entries built so far are returned,
                // so callers can get a shorter list than they sent.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".calculoDistanciaPontos", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }

            return retorno;
        }

        /// <summary>
        /// Returns road distance in kilometres and travel time in seconds between two points.
        /// Errors are reported through erro with zero distance and time rather than thrown. Each
        /// attempt with a non-empty key is first recorded in the database, and an OVER_QUERY_LIMIT
        /// reply leads to up to five retries one second apart.
        /// </summary>
        public MapaDistanciaTempo getDistance(Repositorio.DAL.Contexto.Transacao pTransacao, double startLatitude, double endLatitude, double startLongitude, double endLongitude)
        {
            MapaDistanciaTempo retorno = new MapaDistanciaTempo();
            RootObject resultado = null;

            string chaveAPIGeocode = null;
            // Only a starting value: it is replaced by the endpoint stored in the database once
            // configuration loads.
            var reurlAPIGoogleDirections = "https://maps.googleapis.com/maps/api/directions";

            fnc_googleapigeocode_retornar requisicao = null;
            // Reads the active Google key, its id and the Directions endpoint; this lookup runs on
            // every call, so key changes in the database apply without restarting.
            using (var contextFuncoes_fnc_googleapigeocode_retornar = new fnc_googleapigeocode_retornarFuncao(pTransacao.getContext()))
            {
                requisicao = contextFuncoes_fnc_googleapigeocode_retornar.Executar(
                    nomeServicoWindows: 1,
                    incluirlogchamada: 0,
                    exibirexcecaoservico: 0
                );
            };

            // A null lookup and a lookup flagged erro both end the call here with no HTTP request
            // made.
            if (requisicao == null)
            {
                var mensagem = "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.";
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".getDistance", mensagem);

                retorno.distancia = 0;
                retorno.tempo = 0;
                retorno.erro = mensagem;

                return retorno;
            }

            if (requisicao.erro == true)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".getDistance", requisicao.mensagem);

                retorno.distancia = 0;
                retorno.tempo = 0;
                retorno.erro = requisicao.mensagem;

                return retorno;
            }

            // From here on the key and endpoint come only from the database record.
            chaveAPIGeocode = requisicao.chaveapigoogle;
            reurlAPIGoogleDirections = requisicao.urlgoogleapidirections;

            string maquina = null;
            try
            {
                // The host name is sent with the usage record; if resolving it throws, maquina
                // stays null and processing continues.
                maquina = System.Net.Dns.GetHostName() == null ? "" : System.Net.Dns.GetHostName().ToString();
            }
            catch { }


            // Counts failed attempts; the do/while loop only ends through one of the return
            // statements.
            int tentativas = 0;
            do
            {
                try
                {
                    // Usage is recorded only when a key exists; with an empty key the request is
                    // still sent, without the record.
                    if (!String.IsNullOrEmpty(chaveAPIGeocode))
                    {
                        fnc_googleapigeocode_processar processamento = null;
                        using (var contextFuncoes_fnc_googleapigeocode_processar = new fnc_googleapigeocode_processarFuncao(pTransacao.getContext()))
                        {
                            // Runs inside the retry loop, so each retry is recorded again;
                            // idgoogleapigeocode.Value expects the configuration lookup to have
                            // returned an id.
                            processamento = contextFuncoes_fnc_googleapigeocode_processar.Executar(
                                nomeServicoWindows: 1,
                                incluirlogchamada: 0,
                                exibirexcecaoservico: 0,
                                idgoogleapigeocode: requisicao.idgoogleapigeocode.Value,
                                nomeservico: "SolreZo",
                                nomemetodo: "getDistance",
                                chaveapigoogle: null,
                                nomemaquina: maquina
                            );
                        };

                        if (processamento == null)
                        {
                            var mensagem = "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.";
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".getDistance", mensagem);

                            retorno.distancia = 0;
                            retorno.tempo = 0;
                            retorno.erro = mensagem;

                            return retorno;
                        }

                        if (processamento.erro == true)
                        {
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".getDistance", processamento.mensagem);

                            retorno.distancia = 0;
                            retorno.tempo = 0;
                            retorno.erro = processamento.mensagem;

                            return retorno;
                        }
                    }

                    // Commas are swapped for dots because ToString follows the current culture, so
                    // -23,55 on a comma-decimal system becomes -23.55 as the query string needs;
                    // origin and destination are sent as latitude,longitude.
                    WebRequest objWebRequest = WebRequest.Create(reurlAPIGoogleDirections + "/json?origin=" + startLatitude.ToString().Replace(",", ".") + "," + startLongitude.ToString().Replace(",", ".") + "&destination=" + endLatitude.ToString().Replace(",", ".") + "," + endLongitude.ToString().Replace(",", ".") + "&sensor=false&key=" + chaveAPIGeocode);
                    using (WebResponse objWebResponse = objWebRequest.GetResponse())
                    {
                        Stream objResponsestream = objWebResponse.GetResponseStream();
                        using (StreamReader objStreamReader = new StreamReader(objResponsestream))
                        {
                            JavaScriptSerializer serializer = new JavaScriptSerializer();

                            string jsonResponse = objStreamReader.ReadToEnd();

                            // The whole body is read before deserialising into RootObject, which
                            // mirrors the Directions JSON.
                            resultado = serializer.Deserialize<RootObject>(jsonResponse);
                        }
                    }

                    if (resultado == null)
                    {
                        throw new Exception("Unable to get location from google");
                    }

                    // Only the first leg of the first route is read; the API reports metres, so
                    // 12345 becomes 12.345 km. Indexing routes[0] throws when the reply has no
                    // routes, which sends control to the catch below.
                    double distanceInKilometers = resultado.routes[0].legs[0].distance.value / 1000.0;

                    // The API's duration value, in seconds, is stored unchanged.
                    int time = resultado.routes[0].legs[0].duration.value;

                    // A zero-length route is turned into an exception so it goes through the same
                    // retry and error path as other failures.
                    if (distanceInKilometers == 0)
                    {
                        throw new Exception("Google cannot find road route");
                    }

                    retorno.distancia = distanceInKilometers;
                    retorno.tempo = time;

                    return retorno;
                }
                catch (Exception ex)
                {
                    // Retries only when a parsed reply said OVER_QUERY_LIMIT and at most five
                    // times: failures one to five sleep and loop, the sixth returns an error.
                    tentativas++;
                    if (resultado != null && resultado.status == "OVER_QUERY_LIMIT" && tentativas <= 5)
                    {
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        retorno.distancia = 0;
                        retorno.tempo = 0;
                        // Prefers Google's own error_message when a reply was parsed, otherwise
                        // the exception text.
                        retorno.erro = resultado?.error_message ?? ex.Message;

                        return retorno;
                    }
                }
            }
            while (true);

        }

        /// <summary>
        /// Builds one fence result per request in order, all within a single transaction.
        /// </summary>
        public List<RetornoCercaEletronica> cercaEletronica(List<SolicitacaoCercaEletronica> solicitacaoCercaEletronica)
        {
            List<RetornoCercaEletronica> retorno = new List<RetornoCercaEletronica>() { };
            try
            {
                using (var oTransacao = new Transacao())
                {
                    oTransacao.SetProcedureLog(log.GravaLog);

                    foreach (var itemSolicitacaoCercaEletronica in solicitacaoCercaEletronica)
                    {
                        // calcularCercaRota changes the request's pontosCerca list, because
                        // montaRequest removes its first and last entries.
                        RetornoCercaEletronica resultado = calcularCercaRota(oTransacao, itemSolicitacaoCercaEletronica.pontosCerca);
                        retorno.Add(resultado);
                    }

                }

                return retorno;

            }
            catch (Exception ex)
            {
                // On an exception the error is logged and the results gathered so far are
                // returned.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".cercaEletronica", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }

            return retorno;
        }

        /// <summary>
        /// Turns a list of fence points into the full drawn road path: the first point is the
        /// origin, the last the destination, and the rest are waypoints. When there are more than
        /// 23 waypoints the route is requested in chunks, and the polylines of every chunk are
        /// appended to one list. The result is that list serialised to JSON, with status taken from
        /// the last query.
        /// </summary>
        public RetornoCercaEletronica calcularCercaRota(Repositorio.DAL.Contexto.Transacao pTransacao, List<PontoCercaEletronica> pontos)
        {
            ArrayList locationsRetorno;

            string pontoOrigem;
            string pontoFim;
            // Chunk size for waypoints per Directions request.
            int limiteRequisicoes = 23;

            int totalWaypoints;
            string[] waypoints;
            string[] waypointsOrig;

            int indxDe = 0;

            DirectionsResponse directionsResponse = null;

            // Fills origin, end, the waypoint array, its count and a second reference to the same
            // array from the point list.
            montaRequest(pontos, out locationsRetorno, out pontoOrigem, out pontoFim, out waypoints, out totalWaypoints, out waypointsOrig);

            // With 23 or fewer waypoints a single request covers the whole route.
            if (waypoints.Count(s => s != null) <= limiteRequisicoes)
            {
                DirectionsRequest directionsRequest = realizarRequest(pTransacao, pontoOrigem, pontoFim, waypoints);

                directionsResponse = GoogleMaps.Directions.Query(directionsRequest);

                // Points are appended in route order to locationsRetorno, which processaResult
                // later serialises.
                adicionarPontosRota(locationsRetorno, directionsResponse);

                return processaResult(locationsRetorno, directionsResponse);
            }
            else
            {
                // Chunked path: indxDe is the first waypoint index of the current chunk and venc
                // counts passes, so only the first chunk starts at the real origin.
                bool ok = true;
                int indxAte = 0;
                // Saved because pontoFim is overwritten per chunk, and the last chunk must end at
                // the real destination.
                string pontoFimRota = pontoFim;
                int venc = 0;
                while (ok)
                {
                    // A full chunk is taken while more than 23 waypoints remain from indxDe.
                    if ((totalWaypoints - indxDe > limiteRequisicoes) && (totalWaypoints > indxDe))
                    {
                        if (venc != 0)
                        {
                            // Later chunks start at the waypoint just before indxDe, which was the
                            // previous chunk's destination, so the drawn path has no gaps.
                            pontoOrigem = waypointsOrig[indxDe - 1];
                        }
                        // With 50 waypoints, the first pass ends at index 22 with waypoints 0 to
                        // 21, and the second starts at 22 and ends at 45 with waypoints 23 to 44.
                        pontoFim = waypointsOrig[indxDe + limiteRequisicoes - 1];
                        // Takes 22 waypoints, because the 23rd of the chunk is used as its
                        // destination.
                        waypoints = waypointsOrig.Skip(indxDe).Take(limiteRequisicoes - 1).ToArray();

                        // indxAte is kept in step with indxDe but not read by the loop.
                        indxAte = indxAte + limiteRequisicoes;

                        DirectionsRequest directionsRequest = realizarRequest(pTransacao, pontoOrigem, pontoFim, waypoints);

                        directionsResponse = GoogleMaps.Directions.Query(directionsRequest);

                        adicionarPontosRota(locationsRetorno, directionsResponse);
                    }
                    else
                    {
                        // Stops once no waypoints remain or indxDe has passed the total; in the
                        // 50-waypoint case the pass with indxDe 69 ends here.
                        if ((waypoints.Count(s => s != null) == 0) || (totalWaypoints <= indxDe))
                        {
                            ok = false;
                            break;
                        }

                        if (venc != 0)
                        {
                            pontoOrigem = waypointsOrig[indxDe - 1];
                        }

                        // The remainder chunk, for example indices 46 to 49 when there are 50
                        // waypoints, starting from waypoint 45.
                        waypoints = waypointsOrig.Skip(indxDe).Take(totalWaypoints - indxDe).ToArray();

                        // The final chunk ends at the route's real last point.
                        pontoFim = pontoFimRota;

                        DirectionsRequest directionsRequest = realizarRequest(pTransacao, pontoOrigem, pontoFim, waypoints);

                        directionsResponse = GoogleMaps.Directions.Query(directionsRequest);

                        adicionarPontosRota(locationsRetorno, directionsResponse);

                    }
                    // Moving by 23 while only 22 waypoints are sent lines up the next chunk after
                    // the waypoint used as this chunk's destination.
                    indxDe = indxDe + limiteRequisicoes;
                    venc++;
                }
            }

            // Status and error text come from the last directionsResponse, while the point list
            // holds every chunk.
            return processaResult(locationsRetorno, directionsResponse);
        }

        /// <summary>
        /// Loads the key, records the call in the usage table and builds a driving request with the
        /// given origin, destination and waypoints. It returns null when either database step
        /// fails, after logging the reason; the caller then passes that null to the query.
        /// </summary>
        private GoogleMapsApi.Entities.Directions.Request.DirectionsRequest realizarRequest(Transacao pTransacao, string pontoOrigem, string pontoFim, string[] waypoints)
        {
            string chaveAPIGeocode = null;

            fnc_googleapigeocode_retornar requisicao = null;
            using (var contextFuncoes_fnc_googleapigeocode_retornar = new fnc_googleapigeocode_retornarFuncao(pTransacao.getContext()))
            {
                requisicao = contextFuncoes_fnc_googleapigeocode_retornar.Executar(
                    nomeServicoWindows: 1,
                    incluirlogchamada: 0,
                    exibirexcecaoservico: 0
                );
            };

            if (requisicao == null)
            {
                var mensagem = "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.";
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".realizarRequest", mensagem);
                return null;
            }

            if (requisicao.erro == true)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".realizarRequest", requisicao.mensagem);
                return null;
            }

            chaveAPIGeocode = requisicao.chaveapigoogle;
            var reurlAPIGoogleDirections = requisicao.urlgoogleapidirections;

            string maquina = null;
            try
            {
                maquina = System.Net.Dns.GetHostName() == null ? "" : System.Net.Dns.GetHostName().ToString();
            }
            catch { }

            fnc_googleapigeocode_processar processamento = null;
            using (var contextFuncoes_fnc_googleapigeocode_processar = new fnc_googleapigeocode_processarFuncao(pTransacao.getContext()))
            {
                processamento = contextFuncoes_fnc_googleapigeocode_processar.Executar(
                    nomeServicoWindows: 1,
                    incluirlogchamada: 0,
                    exibirexcecaoservico: 0,
                    idgoogleapigeocode: requisicao.idgoogleapigeocode.Value,
                    nomeservico: "SolreZo",
                    nomemetodo: "realizarRequest",
                    chaveapigoogle: null,
                    nomemaquina: maquina
                );
            };

            if (processamento == null)
            {
                var mensagem = "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.";
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".realizarRequest", mensagem);
                return null;
            }

            if (processamento.erro == true)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".realizarRequest", processamento.mensagem);
                return null;
            }

            // Waypoints are passed as "lat,lon" strings, and OptimizeWaypoints is not set, so
            // Google keeps the given order.
            var directionsRequest = new DirectionsRequest { Waypoints = waypoints, TravelMode = TravelMode.Driving, Origin = pontoOrigem, Destination = pontoFim };
            directionsRequest.ApiKey = chaveAPIGeocode;

            return directionsRequest;
        }
        /// <summary>
        /// Success depends only on the response status being "OK"; the accumulated locations are
        /// then serialised to a JSON array string in pontos.
        /// </summary>
        private RetornoCercaEletronica processaResult(ArrayList locationsRetorno, DirectionsResponse directions2)
        {
            RetornoCercaEletronica retorno = new RetornoCercaEletronica();
            var js = new JavaScriptSerializer();
            // Raised to the maximum because a long route can have many thousands of polyline
            // points.
            js.MaxJsonLength = Int32.MaxValue;

            if (directions2.StatusStr.Equals("OK"))
            {
                retorno.erro = false;
                var str2 = js.Serialize(locationsRetorno);

                retorno.pontos = str2;

            }
            else
            {
                retorno.erro = true;
                retorno.mensagemErro = directions2.StatusStr;
                if (directions2.ErrorMessage != null)
                {
                    // The status and Google's message are joined with no separator.
                    retorno.mensagemErro += directions2.ErrorMessage;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Appends every decoded polyline point from every step of every leg of the first route, in
        /// driving order, to the shared list; a response with no routes adds nothing.
        /// </summary>
        private void adicionarPontosRota(ArrayList locationsRetorno, DirectionsResponse directions)
        {
            // Validando que existe registro na consulta
            if (directions.Routes.Count() > 0)
            {
                foreach (var legdata in directions.Routes.First().Legs)
                {
                    foreach (var stepData in legdata.Steps)
                    {
                        foreach (var polydata in stepData.PolyLine.Points)
                        {
                            // Only latitude and longitude are kept from each polyline point.
                            locationsRetorno.Add(new GoogleMapsApi.Entities.Common.Location(polydata.Latitude, polydata.Longitude));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires at least two points: the first becomes the origin and the last the destination,
        /// and both are removed from the caller's list before the rest become waypoints. With one
        /// point the second RemoveAt throws, and an empty list throws at the first index.
        /// </summary>
        private static void montaRequest(List<PontoCercaEletronica> pontosRota, out ArrayList locationsRetorno, out string pontoOrigem, out string pontoFim, out string[] waypoints, out int totalWaypoints, out string[] waypointsOrig)
        {
            locationsRetorno = new ArrayList();

            // Convert.ToString follows the current culture, hence the comma-to-dot swap in every
            // coordinate string.
            pontoOrigem = Convert.ToString(pontosRota[0].latitude).Replace(",", ".") + "," + Convert.ToString(pontosRota[0].longitude).Replace(",", ".");
            pontoFim = Convert.ToString(pontosRota[pontosRota.Count - 1].latitude).Replace(",", ".") + "," + Convert.ToString(pontosRota[pontosRota.Count - 1].longitude).Replace(",", ".");

            // The last entry is removed first so that index 0 still refers to the first point.
            pontosRota.RemoveAt(pontosRota.Count - 1);
            pontosRota.RemoveAt(0);

            waypoints = new string[pontosRota.Count];
            waypointsOrig = new string[pontosRota.Count];

            int i = 0;
            foreach (var item in pontosRota)
            {
                waypoints[i] = Convert.ToString(item.latitude).Replace(",", ".") + "," + Convert.ToString(item.longitude).Replace(",", ".");
                i += 1;
            }

            // Every slot is filled in the loop, so the count equals the number of middle points.
            totalWaypoints = waypoints.Count(s => s != null);
            // waypointsOrig ends up as the same array as waypoints; later reassignments of
            // waypoints in calcularCercaRota create new arrays, so waypointsOrig keeps the full
            // list.
            waypointsOrig = waypoints;

        }

        /// <summary>
        /// Orders each request's delivery points with Google's waypoint optimisation and numbers
        /// them 1..n within each request, then flattens all requests into one list.
        /// </summary>
        public List<PontoRoteirizacaoTrajeto> roteirizacaoTrajeto(List<SolicitacaoRoteirizacaoTrajeto> solicitacaoRoteirizacaoTrajeto)
        {
            List<PontoRoteirizacaoTrajeto> retorno = new List<PontoRoteirizacaoTrajeto>() { };
            try
            {
                using (var oTransacao = new Transacao())
                {
                    oTransacao.SetProcedureLog(log.GravaLog);

                    foreach (var itemSolicitacaoCalculoDistancia in solicitacaoRoteirizacaoTrajeto)
                    {
                        // A null result from any request makes the whole method return null,
                        // discarding the results of earlier requests.
                        List<PontoRoteirizacaoTrajeto> resultado = ordenaPontoRota(oTransacao, itemSolicitacaoCalculoDistancia);
                        if (resultado == null)
                            return null;

                        // Numbering restarts at 1 for every request, so ordem is only unique
                        // within one request.
                        var indexPontoInicial = 1;

                        foreach (var r in resultado)
                        {
                            r.ordem = indexPontoInicial;

                            retorno.Add(r);
                            indexPontoInicial++;
                        }
                    }
                }
                return retorno;

            }
            catch (Exception ex)
            {
                string ex2 = ex.Message == null ? "" : ex.Message.ToString();
                string ex3 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string ex4 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Any exception also gives null; nothing is logged on this path.
                return null;
            }
        }

        /// <summary>
        /// Asks Google for an optimised driving order over a request's deliveries and maps each
        /// leg's end back to an input point. Matches are removed from the request's own entregas
        /// list. Returns null when configuration or usage recording fails or the query throws.
        /// </summary>
        private List<PontoRoteirizacaoTrajeto> ordenaPontoRota(Transacao pTransacao, SolicitacaoRoteirizacaoTrajeto pontosTrajetoEntrada)
        {
            List<PontoRoteirizacaoTrajeto> retorno = new List<PontoRoteirizacaoTrajeto>() { };

            // posOrigem is the same list as the request's entregas, so buscaIndexPonto's removals
            // empty the caller's list as matches are found.
            List<PontoRoteirizacaoTrajeto> posOrigem = pontosTrajetoEntrada.entregas;
            // A separate copy, so dropping the destination from the waypoints does not change
            // posOrigem.
            List<PontoRoteirizacaoTrajeto> posPontos = new List<PontoRoteirizacaoTrajeto>(pontosTrajetoEntrada.entregas);

            string pontoOrigem;
            string pontoFim;

            // When the first entry's origin is flagged as the destination, the route starts at the
            // first delivery and ends back at that origin, and every delivery, including the
            // first, stays a waypoint.
            if (posPontos[0].origem.destino)
            {
                pontoFim = posPontos[0].origem.latitude.ToString().Replace(",", ".") + "," + posPontos[0].origem.longitude.ToString().Replace(",", ".");
                pontoOrigem = posPontos[0].latitude.ToString().Replace(",", ".") + "," + posPontos[0].longitude.ToString().Replace(",", ".");
            }
            else
            {
                // Otherwise the route starts at the origin and ends at the last delivery, which is
                // removed from the waypoints because it is already the destination.
                pontoOrigem = posPontos[0].origem.latitude.ToString().Replace(",", ".") + "," + posPontos[0].origem.longitude.ToString().Replace(",", ".");
                pontoFim = posPontos[posPontos.Count - 1].latitude.ToString().Replace(",", ".") + "," + posPontos[posPontos.Count - 1].longitude.ToString().Replace(",", ".");
                posPontos.RemoveAt(posPontos.Count - 1);
            }


            string chaveAPIGeocode = null;

            fnc_googleapigeocode_retornar requisicao = null;
            using (var contextFuncoes_fnc_googleapigeocode_retornar = new fnc_googleapigeocode_retornarFuncao(pTransacao.getContext()))
            {
                requisicao = contextFuncoes_fnc_googleapigeocode_retornar.Executar(
                    nomeServicoWindows: 1,
                    incluirlogchamada: 0,
                    exibirexcecaoservico: 0
                );
            };

            if (requisicao == null)
            {
                var mensagem = "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.";
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ordenaPontoRota", mensagem);
                return null;
            }

            if (requisicao.erro == true)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ordenaPontoRota", requisicao.mensagem);
                return null;
            }

            chaveAPIGeocode = requisicao.chaveapigoogle;
            var reurlAPIGoogleDirections = requisicao.urlgoogleapidirections;

            string maquina = null;
            try
            {
                maquina = System.Net.Dns.GetHostName() == null ? "" : System.Net.Dns.GetHostName().ToString();
            }
            catch { }

            fnc_googleapigeocode_processar processamento = null;
            using (var contextFuncoes_fnc_googleapigeocode_processar = new fnc_googleapigeocode_processarFuncao(pTransacao.getContext()))
            {
                processamento = contextFuncoes_fnc_googleapigeocode_processar.Executar(
                    nomeServicoWindows: 1,
                    incluirlogchamada: 0,
                    exibirexcecaoservico: 0,
                    idgoogleapigeocode: requisicao.idgoogleapigeocode.Value,
                    nomeservico: "SolreZo",
                    nomemetodo: "ordenaPontoRota",
                    chaveapigoogle: null,
                    nomemaquina: maquina
                );
            };

            if (processamento == null)
            {
                var mensagem = "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.";
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ordenaPontoRota", mensagem);
                return null;
            }

            if (processamento.erro == true)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ordenaPontoRota", processamento.mensagem);
                return null;
            }

            // Builds "lat,lon" strings in list order; the counter is incremented but not read.
            List<string> pontosOrdenados = new List<string>() { };
            var indexPontoInicial = 0;
            foreach (var item in posPontos)
            {
                pontosOrdenados.Add(item.latitude.ToString().Replace(",", ".") + "," + item.longitude.ToString().Replace(",", "."));
                indexPontoInicial++;
            }

            try
            {
                // OptimizeWaypoints lets Google reorder the waypoints, which is where the new
                // delivery order comes from.
                var directionsRequest = new DirectionsRequest { Waypoints = pontosOrdenados.ToArray(), OptimizeWaypoints = true, TravelMode = TravelMode.Driving, Origin = pontoOrigem, Destination = pontoFim };
                directionsRequest.ApiKey = chaveAPIGeocode;

                DirectionsResponse directions = null;
                directions = GoogleMaps.Directions.Query(directionsRequest);

                if (directions.Routes.Count() > 0)
                {
                    // One leg per stop in the optimised order; the last leg ends at the
                    // destination.
                    foreach (var legdata in directions.Routes.First().Legs)
                    {
                        // Leg end locations are matched to input points, so the output order
                        // follows Google's optimised order.
                        retorno.Add(buscaIndexPonto(legdata.EndLocation.Latitude, legdata.EndLocation.Longitude, posOrigem));
                    }
                }
            }
            catch (Exception ex)
            {
                string ex2 = ex.Message == null ? "" : ex.Message.ToString();
                string ex3 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string ex4 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string msg = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", ex2, ex3, ex4);
                
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ordenaPontoRota", msg);

                // Query failures are logged with message, inner exception and stack trace and
                // reported to the caller as null.
                return null;
            }

            return retorno;

        }

        /// <summary>
        /// Finds the first point whose latitude and longitude match after truncation to two
        /// decimals and removes it from the list, so later legs at the same spot match the next
        /// such point. With no match it returns a new point holding only the coordinates.
        /// </summary>
        private PontoRoteirizacaoTrajeto buscaIndexPonto(double latitude, double longitude, List<PontoRoteirizacaoTrajeto> pontos)
        {
            int index = 0;

            foreach (PontoRoteirizacaoTrajeto p in pontos)
            {
                // Two-decimal truncation groups coordinates into cells of about 1 km, for example
                // -23.5678 and -23.5612 both become -23.56.
                if (truncate(p.latitude, 2).Equals(truncate(latitude, 2)))
                {
                    if (truncate(p.longitude, 2).Equals(truncate(longitude, 2)))
                    {
                        // Returning right after RemoveAt ends the foreach before the changed list
                        // is enumerated again.
                        pontos.RemoveAt(index);//remove ponto encontrato
                        return p;

                    }
                }

                index++;
            }

            return new PontoRoteirizacaoTrajeto() { latitude = latitude, longitude = longitude };
        }

        /// <summary>
        /// Cuts toward zero rather than rounding: with 4 digits, 1.23456 gives 12345.6, then 12345,
        /// then 1.2345; a negative such as -2.56789 gives -2.5678.
        /// </summary>
        private double truncate(double value, int digits)
        {
            double mult = Math.Pow(10.0, digits);
            return Math.Truncate(mult * value) / mult;
        }

        /// <summary>
        /// Loads the Google configuration once for all groups and returns one result per group in
        /// request order. A configuration failure returns a single-element list holding only the
        /// error.
        /// </summary>
        public List<RetornoRoteirizacaoTrajetoV2> RoteirizacaoTrajetoV2(List<SolicitacaoRoteirizacaoTrajetoV2> pSolicitacaoRoteirizacaoTrajetoV2)
        {
            List<RetornoRoteirizacaoTrajetoV2> retorno = new List<RetornoRoteirizacaoTrajetoV2>();

            try
            {
                using (var oTransacao = new Transacao())
                {
                    oTransacao.SetProcedureLog(log.GravaLog);

                    // Both values are read once here and passed to each group, unlike the older
                    // methods, which reload them per call.
                    string chaveAPIGeocode = null;
                    string reurlAPIGoogleDirections = null;

                    fnc_googleapigeocode_retornar requisicao = null;
                    using (var contextFuncoes_fnc_googleapigeocode_retornar = new fnc_googleapigeocode_retornarFuncao(oTransacao.getContext()))
                    {
                        requisicao = contextFuncoes_fnc_googleapigeocode_retornar.Executar(
                            nomeServicoWindows: 1,
                            incluirlogchamada: 0,
                            exibirexcecaoservico: 0
                        );
                    };

                    if (requisicao == null)
                    {
                        var mensagem = "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.";
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2", mensagem);

                        var retornoErro = new RetornoRoteirizacaoTrajetoV2();
                        retornoErro.erro = true;
                        retornoErro.mensagem = mensagem;

                        retorno.Add(retornoErro);

                        return retorno;
                    }

                    if (requisicao.erro == true)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2", requisicao.mensagem);

                        var retornoErro = new RetornoRoteirizacaoTrajetoV2();
                        retornoErro.erro = true;
                        retornoErro.mensagem = requisicao.mensagem;

                        retorno.Add(retornoErro);

                        return retorno;
                    }

                    chaveAPIGeocode = requisicao.chaveapigoogle;
                    reurlAPIGoogleDirections = requisicao.urlgoogleapidirections;

                    // Each group handles its own errors and returns an entry flagged erro, so one
                    // bad group does not stop the others.
                    foreach (var itemSolicitacaoRoteirizacaoTrajetoV2 in pSolicitacaoRoteirizacaoTrajetoV2)
                    {
                        retorno.Add(RoteirizacaoTrajetoV2ProcessarGrupo(oTransacao, requisicao.idgoogleapigeocode.Value, chaveAPIGeocode, reurlAPIGoogleDirections, itemSolicitacaoRoteirizacaoTrajetoV2));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the groups appends one error entry after the results
                // already built, so the list can mix group results with a final error.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string ex2 = ex.Message == null ? "" : ex.Message.ToString();
                string ex3 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string ex4 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                var retornoErro = new RetornoRoteirizacaoTrajetoV2();
                retornoErro.erro = true;
                retornoErro.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", ex2, ex3, ex4);

                retorno.Add(retornoErro);
            }

            return retorno;
        }

        /// <summary>
        /// Validates the origin, builds the initial ordered point list, records usage and queries
        /// Google in chunks of up to 23 waypoints, then hands the responses to
        /// RoteirizacaoTrajetoV2ProcessarRetorno. A group with no points or a single point is
        /// returned without any Google call.
        /// </summary>
        private RetornoRoteirizacaoTrajetoV2 RoteirizacaoTrajetoV2ProcessarGrupo(Transacao pTransacao, int pIdGoogleApiGeocode, string pChaveAPIGeocode, string pUrlAPIGoogleDirections, SolicitacaoRoteirizacaoTrajetoV2 pSolicitacaoRoteirizacaoTrajetoV2)
        {
            RetornoRoteirizacaoTrajetoV2 retorno = new RetornoRoteirizacaoTrajetoV2();

            try
            {
                if (pSolicitacaoRoteirizacaoTrajetoV2.origem == null)
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Ponto de origem não definido.";

                    return retorno;
                }

                // After this call retorno has origin, a destination (chosen when the request has
                // none) and points with an initial ordem.
                retorno = RoteirizacaoTrajetoV2PreencherClasseRetorno(pSolicitacaoRoteirizacaoTrajetoV2);
                // With one point nothing is routed; it keeps the initial ordem and no distance or
                // time is set.
                if (retorno.pontos == null || retorno.pontos.Count() == 1)
                {
                    return retorno;
                }

                string maquina = null;
                try
                {
                    maquina = System.Net.Dns.GetHostName() == null ? "" : System.Net.Dns.GetHostName().ToString();
                }
                catch { }

                // The usage record is written with method name "ordenaPontoRota" for this path as
                // well.
                fnc_googleapigeocode_processar processamento = null;
                using (var contextFuncoes_fnc_googleapigeocode_processar = new fnc_googleapigeocode_processarFuncao(pTransacao.getContext()))
                {
                    processamento = contextFuncoes_fnc_googleapigeocode_processar.Executar(
                        nomeServicoWindows: 1,
                        incluirlogchamada: 0,
                        exibirexcecaoservico: 0,
                        idgoogleapigeocode: pIdGoogleApiGeocode,
                        nomeservico: "SolreZo",
                        nomemetodo: "ordenaPontoRota",
                        chaveapigoogle: null,
                        nomemaquina: maquina
                    );
                };

                if (processamento == null)
                {
                    var mensagem = "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.";
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2", mensagem);

                    retorno.erro = true;
                    retorno.mensagem = mensagem;

                    return retorno;
                }

                if (processamento.erro == true)
                {
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2", processamento.mensagem);

                    retorno.erro = true;
                    retorno.mensagem = processamento.mensagem;

                    return retorno;
                }

                try
                {
                    // Coordinates are sent as "lat,lon" with a dot decimal separator whatever the
                    // culture.
                    string pontoOrigem = retorno.origem.latitude.ToString().Replace(",", ".") + "," + retorno.origem.longitude.ToString().Replace(",", ".");
                    string pontoDestino = null;
                    List<DirectionsResponse> resposta = new List<DirectionsResponse>();
                    List<string> pontosOrdenados = null;
                    int countPesquisa = 0;
                    // OrderBy is stable, so points that all carry ordem 1 keep their request
                    // order.
                    foreach (var item in retorno.pontos.OrderBy(x => x.ordem))
                    {
                        if (pontosOrdenados == null)
                        {
                            pontosOrdenados = new List<string>();
                        }

                        countPesquisa++;

                        // Every 24th point closes a chunk as its destination: with 30 points,
                        // points 1 to 23 are waypoints and point 24 ends the first query; points
                        // 25 to 30 go to the final query, which starts at point 24.
                        if (countPesquisa >= 24)
                        {
                            pontoDestino = item.latitude.ToString().Replace(",", ".") + "," + item.longitude.ToString().Replace(",", ".");

                            var directionsRequest = new DirectionsRequest { Waypoints = pontosOrdenados.ToArray(), OptimizeWaypoints = true, TravelMode = TravelMode.Driving, Origin = pontoOrigem, Destination = pontoDestino };
                            directionsRequest.ApiKey = pChaveAPIGeocode;
                            directionsRequest.Language = "pt-BR";

                            resposta.Add(GoogleMaps.Directions.Query(directionsRequest));

                            countPesquisa = 0;
                            pontosOrdenados = new List<string>();
                            // The chunk's destination becomes the next chunk's origin, so the legs
                            // join into one continuous route.
                            pontoOrigem = item.latitude.ToString().Replace(",", ".") + "," + item.longitude.ToString().Replace(",", ".");
                        }
                        else
                        {
                            pontosOrdenados.Add(item.latitude.ToString().Replace(",", ".") + "," + item.longitude.ToString().Replace(",", "."));
                        }
                    }

                    // True whenever at least one point was visited, so the final query to the
                    // group's destination runs even if the last chunk has no waypoints left.
                    if (pontosOrdenados != null)
                    {
                        pontoDestino = retorno.destino.latitude.ToString().Replace(",", ".") + "," + retorno.destino.longitude.ToString().Replace(",", ".");

                        var directionsRequest = new DirectionsRequest { Waypoints = pontosOrdenados.ToArray(), OptimizeWaypoints = true, TravelMode = TravelMode.Driving, Origin = pontoOrigem, Destination = pontoDestino };
                        directionsRequest.ApiKey = pChaveAPIGeocode;
                        // Instructions and addresses are requested in Brazilian Portuguese.
                        directionsRequest.Language = "pt-BR";

                        resposta.Add(GoogleMaps.Directions.Query(directionsRequest));
                    }

                    // The input to this call has its point list consumed by the matching; the
                    // returned object is built fresh.
                    retorno = RoteirizacaoTrajetoV2ProcessarRetorno(pSolicitacaoRoteirizacaoTrajetoV2.retornarpontosorientacao, retorno, resposta);
                }
                catch (Exception ex)
                {
                    // A query or processing failure keeps the partial retorno with its origin,
                    // destination and points, and marks it as an error with full exception
                    // details.
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2ProcessarGrupo", ex, true, EventoWindowsLog, EventoWindowsFonte);

                    string ex2 = ex.Message == null ? "" : ex.Message.ToString();
                    string ex3 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string ex4 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    retorno.erro = true;
                    retorno.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", ex2, ex3, ex4);
                }
            }
            catch (Exception ex)
            {
                // Errors before querying, such as in building the point list, end here with the
                // same error shape.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".RoteirizacaoTrajetoV2ProcessarGrupo", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string ex2 = ex.Message == null ? "" : ex.Message.ToString();
                string ex3 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string ex4 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", ex2, ex3, ex4);
            }

            return retorno;
        }

        /// <summary>
        /// Walks every leg of the first route of each response in order and turns it into a
        /// numbered point with the leg's end address, distance in metres, time in minutes and
        /// optional step instructions. Each leg is tied back to an input point by matching
        /// coordinates or by nearest distance, and that input is consumed. Legs left over once all
        /// inputs are used are treated as the destination or added as extra points.
        /// </summary>
        private RetornoRoteirizacaoTrajetoV2 RoteirizacaoTrajetoV2ProcessarRetorno(bool pRetornarPontosOrientacao, RetornoRoteirizacaoTrajetoV2 pDados, List<DirectionsResponse> pDirections)
        {
            RetornoRoteirizacaoTrajetoV2 retorno = new RetornoRoteirizacaoTrajetoV2();

            retorno.erro = false;
            retorno.mensagem = "Sucesso";
            retorno.origem = pDados.origem;
            // retorno.destino and pDados.destino are the same object, so the destination fields
            // written further down appear in the result.
            retorno.destino = pDados.destino;
            retorno.pontos = new List<RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto>() { };

            int countOrdem = 0;
            foreach (var respostaPontoRota in pDirections)
            {
                // Only the first route of each response is used; a response with no routes makes
                // First throw, which the caller catches.
                foreach (var rota in respostaPontoRota.Routes.First().Legs)
                {
                    bool ponotoOrdenado = false;
                    foreach (var pontoOrdenado in pDados.pontos)
                    {
                        // Matching uses four-decimal truncation, roughly 11 m cells, finer than
                        // the two decimals used by buscaIndexPonto.
                        if (truncate(pontoOrdenado.latitude, 4).Equals(truncate(rota.EndLocation.Latitude, 4)))
                        {
                            if (truncate(pontoOrdenado.longitude, 4).Equals(truncate(rota.EndLocation.Longitude, 4)))
                            {
                                countOrdem++;
                                var pPontoOrdenado = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto();
                                pPontoOrdenado.sequenciapercurso = pontoOrdenado.sequenciapercurso;
                                // ordem counts legs already assigned across all chunks, so
                                // numbering runs on from one response to the next.
                                pPontoOrdenado.ordem = countOrdem;
                                pPontoOrdenado.latitude = rota.EndLocation.Latitude;
                                pPontoOrdenado.longitude = rota.EndLocation.Longitude;
                                pPontoOrdenado.descricao = rota.EndAddress;
                                pPontoOrdenado.distancia = rota.Distance.Value;
                                pPontoOrdenado.tempo = rota.Duration.Value.TotalMinutes;
                                pPontoOrdenado.pontosorientacao = PreencherPontosOrientracao(pRetornarPontosOrientacao, rota.Steps);
                                retorno.pontos.Add(pPontoOrdenado);

                                // Removing the matched input before the next leg keeps one input
                                // from being assigned twice; the break leaves the foreach straight
                                // after the Remove.
                                pDados.pontos.Remove(pontoOrdenado);
                                ponotoOrdenado = true;
                                break;
                            }
                        }
                    }

                    if (!ponotoOrdenado)
                    {
                        // Google can snap a stop to the road so its coordinates no longer match;
                        // the leg is then assigned to the nearest input still unassigned.
                        if (pDados.pontos.Count > 0)
                        {
                            var posPontoOrdenadoIncompleto = new Coordinates(rota.EndLocation.Latitude, rota.EndLocation.Longitude);

                            List<Coordinates> ListCalculoDistancia = new List<Coordinates>();
                            foreach (var posPonto in pDados.pontos)
                            {
                                var calculoDistCoord = new Coordinates(posPonto.sequenciapercurso, posPonto.latitude, posPonto.longitude);
                                calculoDistCoord.distanciapontoorigem = DistanceTo(posPontoOrdenadoIncompleto, calculoDistCoord);

                                ListCalculoDistancia.Add(calculoDistCoord);
                            }

                            countOrdem++;

                            // Nearest by great-circle distance from the leg end; the list is
                            // non-empty here because pDados.pontos has at least one entry.
                            Coordinates pontoMaisProximo = ListCalculoDistancia.OrderBy(x => x.distanciapontoorigem).FirstOrDefault();
                            RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto pPontoOrdenado = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto();
                            // The output keeps Google's snapped coordinates but takes the sequence
                            // number of the nearest input.
                            pPontoOrdenado.sequenciapercurso = pontoMaisProximo.sequenciapercurso.Value;
                            pPontoOrdenado.ordem = countOrdem;

                            pPontoOrdenado.latitude = rota.EndLocation.Latitude;
                            pPontoOrdenado.longitude = rota.EndLocation.Longitude;
                            pPontoOrdenado.descricao = rota.EndAddress;
                            pPontoOrdenado.distancia = rota.Distance.Value;
                            pPontoOrdenado.tempo = rota.Duration.Value.TotalMinutes;
                            pPontoOrdenado.pontosorientacao = PreencherPontosOrientracao(pRetornarPontosOrientacao, rota.Steps);

                            retorno.pontos.Add(pPontoOrdenado);

                            // The input is found again by sequenciapercurso, so if two inputs
                            // share a sequence number the first of them is removed.
                            var pontoOrdenado = pDados.pontos.Where(x => x.sequenciapercurso == pontoMaisProximo.sequenciapercurso).FirstOrDefault();
                            pDados.pontos.Remove(pontoOrdenado);
                        }
                        else
                        {
                            // With all inputs used, a leg whose end matches the destination to
                            // four decimals fills in the destination instead of adding a point.
                            if (truncate(pDados.destino.latitude, 4).Equals(truncate(rota.EndLocation.Latitude, 4)))
                            {
                                if (truncate(pDados.destino.longitude, 4).Equals(truncate(rota.EndLocation.Longitude, 4)))
                                {
                                    pDados.destino.descricao = rota.EndAddress;
                                    pDados.destino.distancia = rota.Distance.Value;
                                    pDados.destino.tempo = rota.Duration.Value.TotalMinutes;
                                    pDados.destino.pontosorientacao = PreencherPontosOrientracao(pRetornarPontosOrientacao, rota.Steps);
                                    // continue skips the distance test below, which this leg has
                                    // already passed.
                                    continue;
                                }
                            }

                            var posPontoOrdenadoIncompleto = new Coordinates(rota.EndLocation.Latitude, rota.EndLocation.Longitude);
                            var destino = new Coordinates(pDados.destino.sequenciapercurso, pDados.destino.latitude, pDados.destino.longitude);

                            destino.distanciapontoorigem = DistanceTo(posPontoOrdenadoIncompleto, destino);
                            // DistanceTo returns kilometres, so the threshold is 500 km; a leg end
                            // that close is also taken as the destination.
                            if (destino.distanciapontoorigem <= 500)
                            {
                                pDados.destino.descricao = rota.EndAddress;
                                pDados.destino.distancia = rota.Distance.Value;
                                pDados.destino.tempo = rota.Duration.Value.TotalMinutes;
                                pDados.destino.pontosorientacao = PreencherPontosOrientracao(pRetornarPontosOrientacao, rota.Steps);
                            }
                            else
                            {
                                // A leg far from the destination is still listed, as a numbered
                                // point with no sequence number.
                                countOrdem++;

                                RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto pPontoOrdenado = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto();
                                pPontoOrdenado.ordem = countOrdem;

                                pPontoOrdenado.latitude = rota.EndLocation.Latitude;
                                pPontoOrdenado.longitude = rota.EndLocation.Longitude;
                                pPontoOrdenado.descricao = rota.EndAddress;
                                pPontoOrdenado.distancia = rota.Distance.Value;
                                pPontoOrdenado.tempo = rota.Duration.Value.TotalMinutes;
                                pPontoOrdenado.pontosorientacao = PreencherPontosOrientracao(pRetornarPontosOrientacao, rota.Steps);
                                retorno.pontos.Add(pPontoOrdenado);
                            }
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Copies origin and destination into a fresh result and assigns each point an initial
        /// ordem. When there is no destination, or there are more than 23 points, points are
        /// ordered by straight-line distance from the origin. Otherwise every point gets ordem 1
        /// and keeps request order.
        /// </summary>
        private RetornoRoteirizacaoTrajetoV2 RoteirizacaoTrajetoV2PreencherClasseRetorno(SolicitacaoRoteirizacaoTrajetoV2 pSolicitacaoRoteirizacaoTrajetoV2)
        {
            RetornoRoteirizacaoTrajetoV2 retorno = new RetornoRoteirizacaoTrajetoV2();

            retorno.erro = false;
            retorno.mensagem = "Sucesso";

            //Origem
            retorno.origem = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Origem();
            retorno.origem.sequenciapercurso = pSolicitacaoRoteirizacaoTrajetoV2.origem.sequenciapercurso;
            retorno.origem.latitude = pSolicitacaoRoteirizacaoTrajetoV2.origem.latitude;
            retorno.origem.longitude = pSolicitacaoRoteirizacaoTrajetoV2.origem.longitude;

            //Destino
            if (pSolicitacaoRoteirizacaoTrajetoV2.destino != null)
            {
                retorno.destino = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Destino();
                retorno.destino.sequenciapercurso = pSolicitacaoRoteirizacaoTrajetoV2.destino.sequenciapercurso;
                retorno.destino.latitude = pSolicitacaoRoteirizacaoTrajetoV2.destino.latitude;
                retorno.destino.longitude = pSolicitacaoRoteirizacaoTrajetoV2.destino.longitude;
            }

            // Example with no destination and points A at 2 km, B at 10 km and C at 5 km from the
            // origin: B, the farthest, becomes the destination and is removed, then A gets ordem 1
            // and C gets ordem 2.
            if (pSolicitacaoRoteirizacaoTrajetoV2.destino == null
                ||
                (pSolicitacaoRoteirizacaoTrajetoV2.destino != null && pSolicitacaoRoteirizacaoTrajetoV2.pontos.Count() > 23))
            {
                var origem = new Coordinates(retorno.origem.latitude, retorno.origem.longitude);

                List<Coordinates> ListCalculoDistancia = new List<Coordinates>();
                foreach (var ponto in pSolicitacaoRoteirizacaoTrajetoV2.pontos)
                {
                    var calculoDistCoord = new Coordinates(ponto.sequenciapercurso, ponto.latitude, ponto.longitude);
                    calculoDistCoord.distanciapontoorigem = DistanceTo(origem, calculoDistCoord);

                    ListCalculoDistancia.Add(calculoDistCoord);
                }

                if (retorno.destino == null)
                {
                    // Choosing a destination needs at least one point, since destino is read right
                    // after FirstOrDefault.
                    Coordinates destino = ListCalculoDistancia.OrderByDescending(x => x.distanciapontoorigem).FirstOrDefault();
                    retorno.destino = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Destino();
                    retorno.destino.sequenciapercurso = destino.sequenciapercurso.Value;
                    retorno.destino.latitude = destino.latitude;
                    retorno.destino.longitude = destino.longitude;

                    ListCalculoDistancia.Remove(destino);
                }

                int index = 0;
                // Ordering by distance from the origin gives the chunking in
                // RoteirizacaoTrajetoV2ProcessarGrupo groups of nearby points, because Google only
                // optimises within each chunk.
                foreach (var coordenada in ListCalculoDistancia.OrderBy(x => x.distanciapontoorigem))
                {
                    // pontos is created on first use, so it stays null when no points remain; the
                    // caller treats that as nothing to route.
                    if (retorno.pontos == null)
                    {
                        retorno.pontos = new List<RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto>() { };
                    }

                    index++;
                    var pontoOrdenado = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto();
                    pontoOrdenado.sequenciapercurso = coordenada.sequenciapercurso.Value;
                    pontoOrdenado.ordem = index;
                    pontoOrdenado.latitude = coordenada.latitude;
                    pontoOrdenado.longitude = coordenada.longitude;
                    retorno.pontos.Add(pontoOrdenado);
                }
            }
            else
            {
                int indexPontoInicial = 0;
                foreach (SolicitacaoRoteirizacaoTrajetoV2Ponto ponto in pSolicitacaoRoteirizacaoTrajetoV2.pontos)
                {
                    if (retorno.pontos == null)
                    {
                        retorno.pontos = new List<RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto>() { };
                    }

                    indexPontoInicial++;
                    var pontoOrdenado = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2Ponto();
                    pontoOrdenado.sequenciapercurso = ponto.sequenciapercurso;
                    // Every point gets the same ordem, so the later OrderBy keeps the request
                    // order and Google's optimisation does the ordering.
                    pontoOrdenado.ordem = 1;
                    pontoOrdenado.latitude = ponto.latitude;
                    pontoOrdenado.longitude = ponto.longitude;
                    retorno.pontos.Add(pontoOrdenado);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Turns a leg's steps into numbered instructions when requested. It returns null when the
        /// flag is off, the steps are null or there are no steps, since the list is only created
        /// for the first step.
        /// </summary>
        private List<RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2PontoOrientacao> PreencherPontosOrientracao(bool pRetornarPontosOrientacao, IEnumerable<Step> pPontosOrientacao)
        {
            List<RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2PontoOrientacao> pontosorientacao = null;

            if (!pRetornarPontosOrientacao || pPontosOrientacao == null)
            {
                return pontosorientacao;
            }

            int countOrdem = 0;
            foreach (var passo in pPontosOrientacao)
            {
                if (pontosorientacao == null)
                {
                    pontosorientacao = new List<RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2PontoOrientacao>();
                }

                var p = new RetornoRoteirizacaoTrajetoV2.RetornoRoteirizacaoTrajetoV2PontoOrientacao();

                countOrdem++;

                p.ordem = countOrdem;
                // HtmlInstructions is kept as Google returns it, HTML markup included.
                p.orientacao = passo.HtmlInstructions;
                p.latitude = passo.EndLocation.Latitude;
                p.longitude = passo.EndLocation.Longitude;
                // Step distance is in metres and time in minutes, the same units as the leg
                // fields.
                p.distancia = passo.Distance.Value;
                p.tempo = passo.Duration.Value.TotalMinutes;

                pontosorientacao.Add(p);
            }

            return pontosorientacao;
        }

        /// <summary>
        /// Great-circle distance in kilometres by the spherical law of cosines; its only input is
        /// the latitude and longitude of each Coordinates.
        /// </summary>
        public double DistanceTo(Coordinates pBaseCoordinates, Coordinates pTargetCoordinates)
        {
            double bLatitudeRadians = Math.PI * pBaseCoordinates.latitude / 180;
            double tLatitudeRadians = Math.PI * pTargetCoordinates.latitude / 180;
            double dLongitude = pBaseCoordinates.longitude - pTargetCoordinates.longitude;
            double dLongitudeRadians = Math.PI * dLongitude / 180;

            // acos gives the central angle, converted to degrees, then 60 nautical miles per
            // degree, 1.1515 statute miles per nautical mile and 1.609344 km per mile. Two points
            // one degree of latitude apart give 60 × 1.1515 × 1.609344 ≈ 111.19 km.
            return Math.Acos(
                Math.Sin(bLatitudeRadians) * Math.Sin(tLatitudeRadians) +
                Math.Cos(bLatitudeRadians) * Math.Cos(tLatitudeRadians) * Math.Cos(dLongitudeRadians))
                * 180 / Math.PI * 60 * 1.1515 * 1.609344;
        }
    }
}
