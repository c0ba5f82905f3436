using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using Npgsql;

namespace Repositorio.DAL.Contexto
{
    /// <summary>
    /// Contexto do banco de dados (PostgreSQL), aberto sobre a conexão "ConnDB" do arquivo de configuração.
    /// Os repositórios e as funções executam os comandos SQL sobre esta conexão.
    /// </summary>
    public class BancoContexto : DbContext
    {
        /// <summary>
        /// Transação aberta em Transacao.Begin(), usada pelos comandos enquanto estiver ativa.
        /// </summary>
        public NpgsqlTransaction TransacaoAtual { get; set; }

        /// <summary>
        /// Entidades lidas neste contexto, pela chave (tipo e valores da chave primária), com os valores lidos: como no
        /// EF, repositórios do mesmo contexto recebem a mesma instância e o SaveAll de qualquer um grava suas alterações.
        /// </summary>
        public readonly Dictionary<string, object> Rastreados = new Dictionary<string, object>();
        public readonly Dictionary<object, object[]> Lidos = new Dictionary<object, object[]>();

        static BancoContexto()
        {
            Database.SetInitializer<BancoContexto>(null);
        }

        public BancoContexto()
            : base(new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString), true)
        {
        }

        /// <summary>
        /// Conexão aberta com o banco de dados.
        /// </summary>
        public NpgsqlConnection Conexao
        {
            get
            {
                var conexao = (NpgsqlConnection)Database.Connection;
                if (conexao.State != System.Data.ConnectionState.Open)
                {
                    conexao.Open();
                }
                return conexao;
            }
        }

        /// <summary>
        /// Cria um comando na conexão, registrando o SQL no log do contexto (SetProcedureLog).
        /// </summary>
        public NpgsqlCommand CriarComando(string pSql, params object[] pParametros)
        {
            var comando = new NpgsqlCommand(pSql, Conexao, TransacaoAtual);
            for (int i = 0; i < pParametros.Length; i++)
            {
                comando.Parameters.AddWithValue("p" + i, pParametros[i] ?? DBNull.Value);
            }
            Database.Log?.Invoke(pSql);
            return comando;
        }

        /// <summary>
        /// Executa uma consulta e monta um objeto T por linha: cada coluna vai para a propriedade de mesmo nome.
        /// Quando T não é uma classe de entidade (int, string, ...), usa a primeira coluna.
        /// </summary>
        public List<T> Consultar<T>(string pSql, params object[] pParametros)
        {
            var lista = new List<T>();
            var tipo = typeof(T);
            bool simples = tipo.IsPrimitive || tipo.IsValueType || tipo == typeof(string) || tipo == typeof(object);

            using (var comando = CriarComando(pSql, pParametros))
            using (var leitor = comando.ExecuteReader())
            {
                while (leitor.Read())
                {
                    if (simples)
                    {
                        lista.Add((T)Converter(leitor.IsDBNull(0) ? null : leitor.GetValue(0), tipo));
                        continue;
                    }

                    var item = Activator.CreateInstance<T>();
                    for (int i = 0; i < leitor.FieldCount; i++)
                    {
                        var propriedade = tipo.GetProperty(leitor.GetName(i), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                            ?? tipo.GetProperty(leitor.GetName(i), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                        if (propriedade != null && propriedade.CanWrite)
                        {
                            propriedade.SetValue(item, Converter(leitor.IsDBNull(i) ? null : leitor.GetValue(i), propriedade.PropertyType));
                        }
                    }
                    lista.Add(item);
                }
            }
            return lista;
        }

        /// <summary>
        /// Executa um comando sem retorno de linhas e devolve a quantidade de linhas afetadas.
        /// </summary>
        public int Executar(string pSql, params object[] pParametros)
        {
            using (var comando = CriarComando(pSql, pParametros))
            {
                return comando.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Converte um valor lido do banco para o tipo da propriedade.
        /// </summary>
        public static object Converter(object pValor, Type pTipo)
        {
            var tipo = Nullable.GetUnderlyingType(pTipo) ?? pTipo;
            if (pValor == null)
            {
                return pTipo.IsValueType && Nullable.GetUnderlyingType(pTipo) == null ? Activator.CreateInstance(pTipo) : null;
            }
            if (tipo.IsInstanceOfType(pValor) || tipo == typeof(object))
            {
                return pValor;
            }
            if (tipo.IsEnum)
            {
                return Enum.ToObject(tipo, Convert.ToInt64(pValor));
            }
            return Convert.ChangeType(pValor, tipo, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
