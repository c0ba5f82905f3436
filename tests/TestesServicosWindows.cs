using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// Base dos testes dos serviços Windows que chamam servidores de fora: sobe os substitutos (stubs/Substitutos) neste
    /// processo, aponta para eles os endereços (127.0.0.1) dos parâmetros do serviço e, ao fim de cada teste, devolve aos
    /// parâmetros os valores que eles tinham.
    /// </summary>
    public abstract class TestesServicosWindows : IDisposable
    {
        protected const string Substitutos = "http://127.0.0.1:8212/";
        private readonly string cServicos;
        private readonly string cParametros;

        static TestesServicosWindows()
        {
            global::Substitutos.Program.Iniciar(Substitutos);
            // Added to the current user's personal store once per process, before any test; it is
            // not removed afterwards.
            var repositorio = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            repositorio.Open(OpenFlags.ReadWrite);
            repositorio.Add(new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + "dados/certificado_dfe.cer"));
            repositorio.Close();
        }

        /// <param name="pCriarParametros">Cria os parâmetros dos serviços que ainda não existem (as suas classes de parâmetros).</param>
        /// <param name="pCodigosServico">Serviços cujos parâmetros o teste usa.</param>
        protected TestesServicosWindows(Action pCriarParametros, params int[] pCodigosServico)
        {
            // Runs before the snapshot below, so parameters it creates are also restored by
            // Dispose.
            pCriarParametros();
            cServicos = string.Join(",", pCodigosServico);
            // string_agg gives NULL over no rows, and coalesce turns that into "", which Dispose
            // checks; %L quotes each name and value for the VALUES list.
            cParametros = (string)Banco.Coluna($"SELECT coalesce(string_agg(format('(%s, %L, %L)', codigoservico, nomeparametro, valorparametro), ','), '') FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico IN ({cServicos})").Single();
            Banco.Executar($@"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = regexp_replace(valorparametro, '^http://127\.0\.0\.1:\d+/', '{Substitutos}')
                WHERE codigoservico IN ({cServicos})");
        }

        /// <summary>
        /// Entrega ao substituto um documento de dados/ (POST em pCaminho) e devolve a resposta.
        /// </summary>
        protected static string Entregar(string pCaminho, string pArquivo)
        {
            using (var cliente = new WebClient())
            {
                return cliente.UploadString(Substitutos + pCaminho, System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "dados/" + pArquivo));
            }
        }

        public void Dispose()
        {
            // A VALUES list needs at least one row, so nothing is restored when the services had
            // no parameters.
            if (cParametros != "")
            {
                Banco.Executar($@"UPDATE manutencao.gerenciamentoservico_parametro p SET valorparametro = v.valor
                    FROM (VALUES {cParametros}) AS v(servico, nome, valor) WHERE p.codigoservico = v.servico AND p.nomeparametro = v.nome");
            }
        }
    }
}
