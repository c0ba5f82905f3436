/*
 * Reads a single long from the database function fnc_sequence through four overloads that fill its
 * seven arguments in different ways. Typed ints are cast to text in SQL, object values are turned
 * into strings in C#, and unused positions are sent as NULL. When the query yields no row,
 * FirstOrDefault gives 0, the default of long.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_sequenceFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_sequence>
    {
        public fnc_sequenceFuncao()
        {
        }

        public fnc_sequenceFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Takes an Action&lt;string&gt; and hands it to the base constructor in place of a
        /// DbContext.
        /// </summary>
        public fnc_sequenceFuncao(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public long Executar(string p1, int pGrupo, int pEmpresa, int pFilial, object p5, object p6)
        {
            // @p1 to @p3 are cast to text in SQL, p5 and p6 go as given, and the seventh position
            // is NULL. For example, a pGrupo of 2 arrives as the text 2.
            return Contexto.Consultar<long>("SELECT fnc_sequence(@p0, @p1::text, @p2::text, @p3::text, @p4, @p5, NULL)", p1, pGrupo, pEmpresa, pFilial, p5, p6).FirstOrDefault();
        }

        public long Executar(string p1, object p2, object p3, object p4, object p5, object p6, object p7)
        {
            // Here the conversion happens in C#: each object becomes its ToString, and ?. keeps a
            // null as null rather than calling ToString on it.
            return Contexto.Consultar<long>("SELECT * FROM fnc_sequence(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", p1, p2?.ToString(), p3?.ToString(), p4?.ToString(), p5?.ToString(), p6?.ToString(), p7?.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// Próximo código da tabela no agrupamento grupo, empresa e código (filial).
        /// </summary>
        public long Executar(string p1, int pGrupo, int pEmpresa, int pCodigo)
        {
            // Only the first three keys are given, and positions five to seven are NULL.
            return Contexto.Consultar<long>("SELECT fnc_sequence(@p0, @p1::text, @p2::text, @p3::text, NULL, NULL, NULL)", p1, pGrupo, pEmpresa, pCodigo).FirstOrDefault();
        }

        public long Executar(string p1)
        {
            // Only the name is sent; all six other positions are NULL.
            return Contexto.Consultar<long>("SELECT fnc_sequence(@p0, NULL, NULL, NULL, NULL, NULL, NULL)", p1).FirstOrDefault();
        }
    }
}
