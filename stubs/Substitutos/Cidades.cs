// Dados comuns aos substitutos de CEP (ViaCEP), geocodificação e rotas (Google) e temperatura (Neokohm): as capitais
// com a faixa de CEP, o código IBGE e as coordenadas do centro, e as contas de distância entre coordenadas.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Substitutos
{
    public class Cidade
    {
        public string Nome;
        public string Uf;
        public int CepInicial;
        public int CepFinal;
        public string Ibge;
        public double Latitude;
        public double Longitude;

        /// <summary>
        /// Nome sem acentos, em maiúsculas, para comparar com o texto recebido.
        /// </summary>
        public string Chave => Cidades.SemAcento(Nome);
    }

    public static class Cidades
    {
        /// <summary>
        /// Only these 16 capitals are known, so a CEP, address or coordinate outside them finds no
        /// city here, unlike ViaCEP and the Google APIs, which are not limited to a fixed list.
        /// </summary>
        public static readonly Cidade[] Todas =
        {
            new Cidade { Nome = "São Paulo", Uf = "SP", CepInicial = 1000000, CepFinal = 5999999, Ibge = "3550308", Latitude = -23.5505, Longitude = -46.6333 },
            new Cidade { Nome = "Rio de Janeiro", Uf = "RJ", CepInicial = 20000000, CepFinal = 23799999, Ibge = "3304557", Latitude = -22.9068, Longitude = -43.1729 },
            new Cidade { Nome = "Belo Horizonte", Uf = "MG", CepInicial = 30000000, CepFinal = 31999999, Ibge = "3106200", Latitude = -19.9167, Longitude = -43.9345 },
            new Cidade { Nome = "Vitória", Uf = "ES", CepInicial = 29000000, CepFinal = 29099999, Ibge = "3205309", Latitude = -20.3155, Longitude = -40.3128 },
            new Cidade { Nome = "Curitiba", Uf = "PR", CepInicial = 80000000, CepFinal = 82999999, Ibge = "4106902", Latitude = -25.4284, Longitude = -49.2733 },
            new Cidade { Nome = "Florianópolis", Uf = "SC", CepInicial = 88000000, CepFinal = 88099999, Ibge = "4205407", Latitude = -27.5954, Longitude = -48.5480 },
            new Cidade { Nome = "Porto Alegre", Uf = "RS", CepInicial = 90000000, CepFinal = 91999999, Ibge = "4314902", Latitude = -30.0346, Longitude = -51.2177 },
            new Cidade { Nome = "Salvador", Uf = "BA", CepInicial = 40000000, CepFinal = 42499999, Ibge = "2927408", Latitude = -12.9714, Longitude = -38.5014 },
            new Cidade { Nome = "Recife", Uf = "PE", CepInicial = 50000000, CepFinal = 52999999, Ibge = "2611606", Latitude = -8.0476, Longitude = -34.8770 },
            new Cidade { Nome = "Fortaleza", Uf = "CE", CepInicial = 60000000, CepFinal = 61599999, Ibge = "2304400", Latitude = -3.7319, Longitude = -38.5267 },
            new Cidade { Nome = "Brasília", Uf = "DF", CepInicial = 70000000, CepFinal = 73699999, Ibge = "5300108", Latitude = -15.7939, Longitude = -47.8828 },
            new Cidade { Nome = "Goiânia", Uf = "GO", CepInicial = 74000000, CepFinal = 74899999, Ibge = "5208707", Latitude = -16.6869, Longitude = -49.2648 },
            new Cidade { Nome = "Campo Grande", Uf = "MS", CepInicial = 79000000, CepFinal = 79124999, Ibge = "5002704", Latitude = -20.4697, Longitude = -54.6201 },
            new Cidade { Nome = "Cuiabá", Uf = "MT", CepInicial = 78000000, CepFinal = 78109999, Ibge = "5103403", Latitude = -15.6014, Longitude = -56.0979 },
            new Cidade { Nome = "Manaus", Uf = "AM", CepInicial = 69000000, CepFinal = 69099999, Ibge = "1302603", Latitude = -3.1190, Longitude = -60.0217 },
            new Cidade { Nome = "Belém", Uf = "PA", CepInicial = 66000000, CepFinal = 66999999, Ibge = "1501402", Latitude = -1.4558, Longitude = -48.4902 },
        };

        public static string SemAcento(string pTexto)
        {
            return new string(pTexto.Normalize(NormalizationForm.FormD)
                .Where(x => CharUnicodeInfo.GetUnicodeCategory(x) != UnicodeCategory.NonSpacingMark).ToArray()).ToUpperInvariant();
        }

        /// <summary>
        /// A capital citada no texto (endereço), ou null.
        /// </summary>
        public static Cidade NoTexto(string pTexto)
        {
            string texto = SemAcento(pTexto);
            return Todas.Where(x => texto.Contains(x.Chave)).OrderByDescending(x => x.Chave.Length).FirstOrDefault();
        }

        /// <summary>
        /// A capital mais próxima da coordenada, até pRaioKm.
        /// </summary>
        public static Cidade Proxima(double pLatitude, double pLongitude, double pRaioKm)
        {
            return Todas.Where(x => DistanciaKm(pLatitude, pLongitude, x.Latitude, x.Longitude) <= pRaioKm)
                .OrderBy(x => DistanciaKm(pLatitude, pLongitude, x.Latitude, x.Longitude)).FirstOrDefault();
        }

        /// <summary>
        /// Distância em linha reta (haversine), em km.
        /// </summary>
        public static double DistanciaKm(double pLat1, double pLng1, double pLat2, double pLng2)
        {
            double rad = Math.PI / 180, dLat = (pLat2 - pLat1) * rad, dLng = (pLng2 - pLng1) * rad;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(pLat1 * rad) * Math.Cos(pLat2 * rad) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// Os itens na ordem do vizinho mais próximo: a partir de pInicio, sempre o mais perto do último.
        /// </summary>
        public static List<T> OrdemMaisProxima<T>(double[] pInicio, IEnumerable<T> pItens, Func<T, double[]> pCoordenada)
        {
            var restantes = pItens.ToList();
            var ordem = new List<T>();
            var atual = pInicio;
            while (restantes.Count > 0)
            {
                var proximo = restantes.OrderBy(x => DistanciaKm(atual[0], atual[1], pCoordenada(x)[0], pCoordenada(x)[1])).First();
                ordem.Add(proximo);
                restantes.Remove(proximo);
                atual = pCoordenada(proximo);
            }
            return ordem;
        }

        /// <summary>
        /// "lat,lng" com ponto decimal; false quando não é uma coordenada válida.
        /// </summary>
        public static bool LerCoordenada(string pTexto, out double pLatitude, out double pLongitude)
        {
            pLatitude = pLongitude = 0;
            var partes = (pTexto ?? "").Split(',');
            return partes.Length == 2
                && double.TryParse(partes[0], NumberStyles.Float, CultureInfo.InvariantCulture, out pLatitude)
                && double.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pLongitude)
                && Math.Abs(pLatitude) <= 90 && Math.Abs(pLongitude) <= 180;
        }
    }
}
