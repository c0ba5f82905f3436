/*
 * Maps a class T to a PostgreSQL table through reflection and runs hand-built SQL through
 * BancoContexto's Consultar and Executar. Reads go through Rastrear, which keeps one instance per
 * key in the context's Rastreados map and stores a snapshot of column values in Lidos. Adicionar,
 * Atualizar and Excluir only queue closures. SaveAll runs them in queue order inside a
 * transaction, then compares every tracked T with its snapshot and writes UPDATEs for the changed
 * columns. The static column array fixes the index order of every snapshot, so snapshots and
 * lstColunas must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Repositorio.DAL.Contexto;

namespace Repositorio.DAL.Repositorios.Base
{
    /// <summary>
    /// Repositório genérico de uma tabela (entidade T). As alterações (Adicionar, Atualizar, Excluir e as
    /// propriedades alteradas das entidades lidas) ficam pendentes até SaveAll, como no Entity Framework.
    /// </summary>
    public abstract class RepositorioBase<T> : IDisposable where T : class, new()
    {
        /// <summary>
        /// When a context is passed in the constructor, other repositories may hold it too, and
        /// they then share its Rastreados, Lidos and TransacaoAtual.
        /// </summary>
        protected readonly BancoContexto Contexto;
        /// <summary>
        /// True only when this repository created the context itself; Dispose closes the context
        /// only in that case.
        /// </summary>
        private readonly bool bContextoProprio;
        /// <summary>
        /// Each queued closure reads the entity's values when SaveAll runs it, not when it was
        /// queued.
        /// </summary>
        private readonly List<Action> lstPendentes = new List<Action>();

        /// <summary>
        /// Computed once per closed type T by the static constructor and shared by all instances of
        /// that type.
        /// </summary>
        private static readonly string cTabela;
        /// <summary>
        /// The order of this array is the index order of every snapshot array stored in
        /// Contexto.Lidos.
        /// </summary>
        private static readonly PropertyInfo[] lstColunas;
        private static readonly PropertyInfo[] lstChaves;
        /// <summary>
        /// null when no property is marked as identity; inserts then write every column.
        /// </summary>
        private static readonly PropertyInfo cIdentidade;

        static RepositorioBase()
        {
            // Example: class Pedido with no [Table] gives "public"."Pedido", and [Table("item",
            // Schema = "venda")] gives "venda"."item".
            var tabela = typeof(T).GetCustomAttribute<TableAttribute>();
            cTabela = "\"" + (tabela?.Schema ?? "public") + "\".\"" + (tabela?.Name ?? typeof(T).Name) + "\"";
            // Only public instance properties with a setter and no [NotMapped] become columns.
            lstColunas = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanWrite && x.GetCustomAttribute<NotMappedAttribute>() == null)
                .ToArray();
            // Keys are sorted by [Column(Order)], with a missing Order counting as 0; OrderBy is
            // stable, so ties keep the order of lstColunas.
            lstChaves = lstColunas.Where(x => x.GetCustomAttribute<KeyAttribute>() != null)
                .OrderBy(x => x.GetCustomAttribute<ColumnAttribute>()?.Order ?? 0)
                .ToArray();
            // Only the first property marked as identity is used.
            cIdentidade = lstColunas.FirstOrDefault(x => x.GetCustomAttribute<DatabaseGeneratedAttribute>()?.DatabaseGeneratedOption == DatabaseGeneratedOption.Identity);
        }

        protected RepositorioBase()
            : this((DbContext)null)
        {
        }

        /// <summary>
        /// A passed context must be a BancoContexto or the cast throws InvalidCastException; null
        /// creates a new context owned by this repository.
        /// </summary>
        protected RepositorioBase(DbContext pContexto)
        {
            bContextoProprio = pContexto == null;
            Contexto = (BancoContexto)(pContexto ?? new BancoContexto());
        }

        /// <param name="pProcedureLog">Procedimento que recebe cada comando SQL executado.</param>
        protected RepositorioBase(Action<string> pProcedureLog)
            : this((DbContext)null)
        {
            // This constructor chains with null, so the log is always set on an owned context.
            Contexto.Database.Log = pProcedureLog;
        }

        /// <summary>
        /// Registros da tabela que atendem ao filtro.
        /// </summary>
        public IQueryable<T> Get(Expression<Func<T, bool>> pFiltro)
        {
            // MontarCondicao fills this list in the same order as the @p0, @p1 placeholders it
            // emits.
            var parametros = new List<object>();
            var condicao = MontarCondicao(pFiltro.Body, pFiltro.Parameters[0], parametros);
            // The WHERE clause only narrows rows by the equalities that could be translated. The
            // full compiled predicate then runs in memory, and the result is materialized, so
            // further LINQ on the returned IQueryable also runs in memory. Example: x => x.Id == 5
            // && x.Nome.StartsWith("A") sends WHERE "Id" = @p0 with 5 and checks StartsWith on the
            // rows returned. Because Rastrear can return an instance already in memory, that check
            // sees its current, possibly unsaved values.
            return Ler("SELECT * FROM " + cTabela + (condicao == null ? "" : " WHERE " + condicao), parametros.ToArray())
                .Where(pFiltro.Compile()).ToList().AsQueryable();
        }

        /// <summary>
        /// Todos os registros da tabela.
        /// </summary>
        public IQueryable<T> GetAll()
        {
            return Ler("SELECT * FROM " + cTabela).AsQueryable();
        }

        /// <summary>
        /// Registro pela chave primária (valores na ordem das colunas da chave).
        /// </summary>
        public T Find(params object[] pChave)
        {
            // Builds "K1" = @p0 AND "K2" = @p1 in lstChaves order, so pChave must give the values
            // in that order and number.
            var condicao = string.Join(" AND ", lstChaves.Select((x, i) => "\"" + x.Name + "\" = @p" + i));
            // Returns null when no row matches; a row whose key is already tracked yields the
            // tracked instance.
            return Ler("SELECT * FROM " + cTabela + " WHERE " + condicao, pChave).FirstOrDefault();
        }

        public T Adicionar(T pEntidade)
        {
            // Nothing runs until SaveAll; the returned instance has no generated identity value
            // until then.
            lstPendentes.Add(() =>
            {
                // A coluna de identidade fica com o valor gerado pelo banco
                var colunas = lstColunas.Where(x => x != cIdentidade).ToList();
                // Placeholders are numbered by position in colunas, which matches the valores
                // array built next.
                string comando = "INSERT INTO " + cTabela + "(" + string.Join(",", colunas.Select(x => "\"" + x.Name + "\"")) + ") VALUES ("
                    + string.Join(",", colunas.Select((x, i) => "@p" + i)) + ")";
                var valores = colunas.Select(x => Valor(x, pEntidade)).ToArray();
                if (cIdentidade == null)
                {
                    Contexto.Executar(comando, valores);
                }
                else
                {
                    // RETURNING gives back the generated value, which is converted to the
                    // property's type and stored in the entity.
                    cIdentidade.SetValue(pEntidade, BancoContexto.Converter(Contexto.Consultar<object>(comando + " RETURNING \"" + cIdentidade.Name + "\"", valores)[0], cIdentidade.PropertyType));
                }
                // The snapshot is taken after the insert so the change scan later in the same
                // SaveAll finds no difference; the entity is not added to Rastreados here.
                Ler(pEntidade);
            });
            return pEntidade;
        }

        public void Atualizar(T pEntidade)
        {
            Atualizar(pEntidade, lstColunas.Except(lstChaves).Select(x => x.Name).ToArray());
        }

        /// <summary>
        /// Atualiza somente as colunas informadas.
        /// </summary>
        public void Atualizar(T pEntidade, params string[] CamposAtualizar)
        {
            // Names match case-insensitively and names that are not columns are ignored; if
            // nothing matches, AtualizarColunas returns without SQL.
            lstPendentes.Add(() => AtualizarColunas(pEntidade, lstColunas.Where(x => CamposAtualizar.Contains(x.Name, StringComparer.OrdinalIgnoreCase)).ToList()));
        }

        public void Excluir(T pEntidade)
        {
            lstPendentes.Add(() =>
            {
                Contexto.Executar("DELETE FROM " + cTabela + " WHERE " + string.Join(" AND ", lstChaves.Select((x, i) => "\"" + x.Name + "\" = @p" + i)),
                    lstChaves.Select(x => Valor(x, pEntidade)).ToArray());
                // Removing the snapshot keeps the later change scan from updating a deleted row.
                Contexto.Lidos.Remove(pEntidade);
                Contexto.Rastreados.Remove(Chave(pEntidade));
            });
        }

        /// <summary>
        /// Exclui os registros que atendem ao filtro.
        /// </summary>
        public void Excluir(Expression<Func<T, bool>> pFiltro)
        {
            // Get runs its SELECT now; only the deletes wait for SaveAll.
            foreach (var entidade in Get(pFiltro).ToList())
            {
                Excluir(entidade);
            }
        }

        /// <summary>
        /// Grava as alterações pendentes numa transação (a da Transacao, quando aberta).
        /// </summary>
        public int SaveAll()
        {
            // Copies are taken before anything runs, so a failure can restore both the queue and
            // the snapshots.
            var pendentes = lstPendentes.ToList();
            var lidosAntes = Contexto.Lidos.ToList();
            lstPendentes.Clear();
            // If a transaction is already open on the context, this call joins it and leaves
            // commit and rollback to its owner.
            bool transacaoPropria = Contexto.TransacaoAtual == null;
            if (transacaoPropria)
            {
                Contexto.TransacaoAtual = Contexto.Conexao.BeginTransaction();
            }
            try
            {
                pendentes.ForEach(x => x());

                // Propriedades alteradas nas entidades lidas, sem chamada de Atualizar
                foreach (var lido in Contexto.Lidos.Where(x => x.Key is T).ToList())
                {
                    // Index i of lstColunas matches index i of the snapshot; Equals compares boxed
                    // values, so unchanged values cause no update.
                    var alteradas = lstColunas.Where((x, i) => !Equals(x.GetValue(lido.Key), lido.Value[i])).ToList();
                    if (alteradas.Count > 0)
                    {
                        AtualizarColunas((T)lido.Key, alteradas);
                    }
                }

                if (transacaoPropria)
                {
                    Contexto.TransacaoAtual.Commit();
                }
            }
            catch
            {
                if (transacaoPropria)
                {
                    Contexto.TransacaoAtual.Rollback();
                }
                // Restored actions go in front of anything queued since, so a retry keeps the
                // original order.
                lstPendentes.InsertRange(0, pendentes);
                Contexto.Lidos.Clear();
                foreach (var item in lidosAntes)
                {
                    Contexto.Lidos[item.Key] = item.Value;
                }
                throw;
            }
            finally
            {
                if (transacaoPropria)
                {
                    Contexto.TransacaoAtual = null;
                }
            }
            // Only queued actions are counted, not updates found by the change scan. Example: two
            // Adicionar calls plus one edited read entity return 2.
            return pendentes.Count;
        }

        /// <summary>
        /// Nomes das colunas que a consulta SQL retorna.
        /// </summary>
        public List<string> DynamicListColumnFromSql(string pSql)
        {
            // SchemaOnly makes the reader return column metadata without any rows.
            using (var comando = Contexto.CriarComando(pSql))
            using (var leitor = comando.ExecuteReader(System.Data.CommandBehavior.SchemaOnly))
            {
                return Enumerable.Range(0, leitor.FieldCount).Select(leitor.GetName).ToList();
            }
        }

        /// <summary>
        /// Executa uma consulta SQL com parâmetros nomeados (@nome) e devolve cada linha como coluna/valor.
        /// </summary>
        public IEnumerable<IDictionary<string, object>> dynamicListFromSql(string pSql, Dictionary<string, object> pParametros)
        {
            var lista = new List<IDictionary<string, object>>();
            using (var comando = Contexto.CriarComando(pSql))
            {
                foreach (var parametro in pParametros)
                {
                    var parametroSql = comando.Parameters.AddWithValue(parametro.Key, parametro.Value ?? DBNull.Value);
                    // texto (por exemplo o valor digitado de um relatório) vai sem tipo: o banco o lê pelo tipo da coluna comparada
                    if (parametro.Value is string)
                        parametroSql.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
                }
                using (var leitor = comando.ExecuteReader())
                {
                    while (leitor.Read())
                    {
                        // Each row is an ExpandoObject; a column name that repeats keeps the last
                        // value.
                        IDictionary<string, object> linha = new System.Dynamic.ExpandoObject();
                        for (int i = 0; i < leitor.FieldCount; i++)
                        {
                            linha[leitor.GetName(i)] = leitor.IsDBNull(i) ? null : leitor.GetValue(i);
                        }
                        lista.Add(linha);
                    }
                }
            }
            // All rows are read before returning, so the reader and command are already closed.
            return lista;
        }

        /// <summary>
        /// Próximo valor de uma sequence do banco.
        /// </summary>
        public long NextVal(string pSequence, string pSchema)
        {
            // The sequence goes as one text parameter "schema.sequence"; First throws if no row
            // comes back.
            return Contexto.Consultar<long>("SELECT nextval(@p0)", pSchema + "." + pSequence).First();
        }

        /// <summary>
        /// Próximo código de uma tabela pela função fnc_sequence (tabela e até seis valores de agrupamento).
        /// </summary>
        public long Sequence(string pTabela, string pSchema = "public", object p1 = null, object p2 = null, object p3 = null, object p4 = null, object p5 = null, object p6 = null)
        {
            // Each grouping value goes as its ToString text and null stays null; the table goes as
            // "schema.table".
            return Contexto.Consultar<long>("SELECT fnc_sequence(@p0, @p1::text, @p2::text, @p3::text, @p4::text, @p5::text, @p6::text)",
                pSchema + "." + pTabela, p1?.ToString(), p2?.ToString(), p3?.ToString(), p4?.ToString(), p5?.ToString(), p6?.ToString()).First();
        }

        /// <summary>
        /// Próximo código desta tabela dentro do agrupamento informado (por exemplo grupo, empresa e documento).
        /// </summary>
        public long GeraSequencia(params object[] pAgrupamento)
        {
            // Pads with six nulls and keeps the first six. Example: GeraSequencia(1, 7) sends "1",
            // "7" and four nulls, and a seventh value is ignored.
            var agrupamento = pAgrupamento.Concat(new object[6]).ToArray();
            var tabela = typeof(T).GetCustomAttribute<TableAttribute>();
            // Unlike cTabela, the schema and name are passed without quotes.
            return Sequence(tabela?.Name ?? typeof(T).Name, tabela?.Schema ?? "public", agrupamento[0], agrupamento[1], agrupamento[2], agrupamento[3], agrupamento[4], agrupamento[5]);
        }

        public void Dispose()
        {
            // An injected context belongs to the caller and stays open.
            if (bContextoProprio)
            {
                Contexto.Dispose();
            }
        }

        /// <summary>
        /// Entidades da consulta, rastreadas como as do Get.
        /// </summary>
        protected List<T> Ler(string pSql, params object[] pParametros)
        {
            return Contexto.Consultar<T>(pSql, pParametros).Select(Rastrear).ToList();
        }

        /// <summary>
        /// A instância já lida neste contexto com a mesma chave, ou a nova, que passa a ser rastreada.
        /// </summary>
        private T Rastrear(T pEntidade)
        {
            object rastreada;
            string chave = Chave(pEntidade);
            // Tables without keys skip the map, so every read gives a new instance with its own
            // snapshot.
            if (lstChaves.Length > 0 && Contexto.Rastreados.TryGetValue(chave, out rastreada))
            {
                // The earlier instance wins and the row just read is dropped, so unsaved edits in
                // memory are not overwritten by database values.
                return (T)rastreada;
            }
            if (lstChaves.Length > 0)
            {
                Contexto.Rastreados[chave] = pEntidade;
            }
            Ler(pEntidade);
            return pEntidade;
        }

        private static string Chave(T pEntidade)
        {
            // Example: Ns.Pedido with keys 3 and 10 gives "Ns.Pedido|3|10"; a null key value
            // becomes empty text.
            return typeof(T).FullName + "|" + string.Join("|", lstChaves.Select(x => x.GetValue(pEntidade)));
        }

        /// <summary>
        /// Guarda os valores lidos da entidade para encontrar as alterações no SaveAll.
        /// </summary>
        private void Ler(T pEntidade)
        {
            Contexto.Lidos[pEntidade] = lstColunas.Select(x => x.GetValue(pEntidade)).ToArray();
        }

        private void AtualizarColunas(T pEntidade, List<PropertyInfo> pColunas)
        {
            if (pColunas.Count == 0)
            {
                return;
            }
            // Values go as updated columns, then keys. Example: updating Nome and Valor with key
            // Id gives SET "Nome" = @p0,"Valor" = @p1 WHERE "Id" = @p2.
            var valores = pColunas.Concat(lstChaves).Select(x => Valor(x, pEntidade)).ToArray();
            Contexto.Executar("UPDATE " + cTabela + " SET " + string.Join(",", pColunas.Select((x, i) => "\"" + x.Name + "\" = @p" + i))
                + " WHERE " + string.Join(" AND ", lstChaves.Select((x, i) => "\"" + x.Name + "\" = @p" + (pColunas.Count + i))), valores);
            // The snapshot is found by reference comparison.
            var lido = Contexto.Lidos.Where(x => x.Key == (object)pEntidade).Select(x => x.Value).FirstOrDefault();
            // Only the written columns take current values. The others keep their old snapshot, so
            // later edits to them are still detected. With no snapshot, all current values are
            // stored.
            Contexto.Lidos[pEntidade] = lstColunas.Select((x, i) => lido == null || pColunas.Contains(x) ? x.GetValue(pEntidade) : lido[i]).ToArray();
        }

        private static object Valor(PropertyInfo pColuna, T pEntidade)
        {
            var valor = pColuna.GetValue(pEntidade);
            // Enums are sent as int; other values are sent unchanged.
            return valor is Enum ? Convert.ToInt32(valor) : valor;
        }

        /// <summary>
        /// Traduz para SQL as comparações de igualdade (coluna == valor) ligadas por &amp;&amp;; o restante do
        /// filtro é aplicado depois, sobre os registros lidos. Retorna null quando nada pôde ser traduzido.
        /// </summary>
        private static string MontarCondicao(Expression pExpressao, ParameterExpression pEntidade, List<object> pParametros)
        {
            // The two sides of && are translated separately, and an untranslated side is dropped;
            // this only widens the SQL result, since the predicate is checked again in memory.
            // Other operators, including ||, return null, so x => x.A == 1 || x.B == 2 reads the
            // whole table.
            if (pExpressao.NodeType == ExpressionType.AndAlso)
            {
                var binaria = (BinaryExpression)pExpressao;
                var esquerda = MontarCondicao(binaria.Left, pEntidade, pParametros);
                var direita = MontarCondicao(binaria.Right, pEntidade, pParametros);
                return esquerda == null ? direita : direita == null ? esquerda : esquerda + " AND " + direita;
            }
            if (pExpressao.NodeType == ExpressionType.Equal)
            {
                var binaria = (BinaryExpression)pExpressao;
                var coluna = Coluna(binaria.Left, pEntidade);
                var valor = binaria.Right;
                if (coluna == null)
                {
                    coluna = Coluna(binaria.Right, pEntidade);
                    valor = binaria.Left;
                }
                // A value side that uses the entity, as in x.A == x.B, cannot be computed before
                // the query and is left to the in-memory check.
                if (coluna != null && !new ProcuraParametro(pEntidade).Contem(valor))
                {
                    // The value side is compiled and evaluated now, so captured variables are read
                    // when Get is called.
                    var constante = Expression.Lambda(valor).Compile().DynamicInvoke();
                    if (constante == null)
                    {
                        // SQL = NULL never matches, so a null value becomes IS NULL.
                        return "\"" + coluna + "\" IS NULL";
                    }
                    pParametros.Add(constante is Enum ? Convert.ToInt32(constante) : constante);
                    // The placeholder number is the position in the parameter list, which keeps
                    // counting across && branches.
                    return "\"" + coluna + "\" = @p" + (pParametros.Count - 1);
                }
            }
            return null;
        }

        private static string Coluna(Expression pExpressao, ParameterExpression pEntidade)
        {
            // Strips the Convert nodes C# adds around enum and nullable comparisons.
            while (pExpressao.NodeType == ExpressionType.Convert)
            {
                pExpressao = ((UnaryExpression)pExpressao).Operand;
            }
            var membro = pExpressao as MemberExpression;
            // Only a direct member of the lambda parameter that is a mapped column counts;
            // x.Cliente.Id or an unmapped property gives null.
            return membro != null && membro.Expression == pEntidade && lstColunas.Any(x => x.Name == membro.Member.Name) ? membro.Member.Name : null;
        }

        /// <summary>
        /// Verifica se uma expressão depende da entidade do filtro (e não pode ser calculada antes da consulta).
        /// </summary>
        private class ProcuraParametro : ExpressionVisitor
        {
            private readonly ParameterExpression pEntidade;
            /// <summary>
            /// Never reset, so each instance serves a single Contem call.
            /// </summary>
            private bool bEncontrou;

            public ProcuraParametro(ParameterExpression pEntidade)
            {
                this.pEntidade = pEntidade;
            }

            public bool Contem(Expression pExpressao)
            {
                Visit(pExpressao);
                return bEncontrou;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                bEncontrou |= node == pEntidade;
                return node;
            }
        }
    }
}
