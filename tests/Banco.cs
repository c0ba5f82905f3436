using System.Collections.Generic;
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
            using (var conexao = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString))
            using (var comando = new NpgsqlCommand(pSql, conexao))
            {
                conexao.Open();
                comando.ExecuteNonQuery();
            }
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
                        valores.Add(leitor.GetValue(0));
                    }
                }
            }
            return valores;
        }
    }
}
