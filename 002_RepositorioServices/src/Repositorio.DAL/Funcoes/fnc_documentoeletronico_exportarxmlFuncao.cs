/*
 * Wraps the database function fnc_documentoeletronico_exportarxml in two Executar overloads. Each
 * overload returns the list that FuncaoBase.ExecutarFuncao yields for its arguments.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_documentoeletronico_exportarxmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_documentoeletronico_exportarxml>
    {
        public fnc_documentoeletronico_exportarxmlFuncao()
        {
        }

        public fnc_documentoeletronico_exportarxmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// The five-argument form types pChaveacessocte as object, so any value, null included, is
        /// sent in second position without conversion.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_documentoeletronico_exportarxml> Executar(int p1, object pChaveacessocte, int p3, int p4, string p5)
        {
            return ExecutarFuncao("fnc_documentoeletronico_exportarxml", p1, pChaveacessocte, p3, p4, p5);
        }

        /// <summary>
        /// The three-argument form sends a string key. Both overloads call the same function name
        /// with a different number of arguments.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_documentoeletronico_exportarxml> Executar(int pTipoDocumento, string pChaveAcesso, int p3)
        {
            return ExecutarFuncao("fnc_documentoeletronico_exportarxml", pTipoDocumento, pChaveAcesso, p3);
        }
    }
}
