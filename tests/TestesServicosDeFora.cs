using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;

namespace Tests
{
    /// <summary>
    /// Base dos testes que chegam a serviços de fora pelos substitutos (stubs/Substitutos) ouvindo neste processo em
    /// 8122, para onde apontam a configuração "Substitutos" do App.config e os endereços gravados no banco (Apontar).
    /// Cada teste roda na cultura pt-BR para a qual o código foi escrito (datas dd/MM/yyyy, vírgula decimal); ao fim,
    /// a cultura e os endereços voltam ao que eram.
    /// </summary>
    public abstract class TestesServicosDeFora : IDisposable
    {
        public const string Substitutos = "http://127.0.0.1:8122/";
        private static readonly HttpListener Servidor;
        /// <summary>
        /// Captured before the constructor body switches to pt-BR, so Dispose restores the caller's
        /// culture.
        /// </summary>
        private readonly CultureInfo cultura = CultureInfo.CurrentCulture;
        private readonly List<string> restaurar = new List<string>();

        static TestesServicosDeFora()
        {
            Servidor = global::Substitutos.Program.Iniciar(Substitutos);
        }

        protected TestesServicosDeFora()
        {
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Troca o servidor (http://host:porta/) do endereço gravado em pColuna pelo dos substitutos.
        /// </summary>
        protected void Apontar(string pTabela, string pColuna, string pCondicao)
        {
            var original = Banco.Coluna($"SELECT {pColuna} FROM {pTabela} WHERE {pCondicao}")[0];
            // The restore statement keeps the value read before the update; Dispose runs the
            // statements in the order they were added.
            restaurar.Add($"UPDATE {pTabela} SET {pColuna} = '{original}' WHERE {pCondicao}");
            Banco.Executar($"UPDATE {pTabela} SET {pColuna} = regexp_replace({pColuna}, '^http://[^/]+/', '{Substitutos}') WHERE {pCondicao}");
        }

        public void Dispose()
        {
            restaurar.ForEach(Banco.Executar);
            CultureInfo.CurrentCulture = cultura;
        }
    }
}
