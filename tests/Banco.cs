using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Configuration;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Acesso direto ao banco de testes (ConnDB), para preparar e conferir os dados.
    /// </summary>
    public static class Banco
    {
        public static void Executar(string pSql)
        {
            // Each call opens its own connection from the ConnDB string.
            using (var conexao = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString))
            using (var comando = new NpgsqlCommand(pSql, conexao))
            {
                conexao.Open();
                comando.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Primeiro valor da consulta (null quando ela não traz linha).
        /// </summary>
        public static object Valor(string pSql)
        {
            return Coluna(pSql).FirstOrDefault();
        }

        /// <summary>
        /// Espera a condição valer (até 30 segundos), enquanto as threads do serviço trabalham.
        /// </summary>
        public static void Aguardar(Func<bool> pCondicao)
        {
            // 150 tries × 200 ms = 30 s. On timeout it returns without error, so the caller must
            // still assert.
            for (int i = 0; i < 150 && !pCondicao(); i++)
            {
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Grava o valor do parâmetro do serviço (manutencao.gerenciamentoservico_parametro).
        /// </summary>
        public static void Parametro(int pCodigoServico, string pNome, string pValor)
        {
            // Name and value are interpolated without escaping and must not contain a single
            // quote. If no row matches, nothing changes.
            Executar($"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = '{pValor}' WHERE codigoservico = {pCodigoServico} AND nomeparametro = '{pNome}'");
        }

        public static List<object> Coluna(string pSql)
        {
            var valores = new List<object>();
            using (var conexao = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString))
            using (var comando = new NpgsqlCommand(pSql, conexao))
            {
                conexao.Open();
                using (var leitor = comando.ExecuteReader())
                {
                    while (leitor.Read())
                    {
                        // Only the first column is read. A database NULL comes back as
                        // DBNull.Value, so Valor gives null only when there is no row.
                        valores.Add(leitor.GetValue(0));
                    }
                }
            }
            return valores;
        }
    }
}
