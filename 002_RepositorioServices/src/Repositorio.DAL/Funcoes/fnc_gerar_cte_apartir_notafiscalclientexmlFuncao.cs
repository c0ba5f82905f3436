/*
 * Returns the full list from fnc_gerar_cte_apartir_notafiscalclientexml.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerar_cte_apartir_notafiscalclientexmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerar_cte_apartir_notafiscalclientexml>
    {
        public fnc_gerar_cte_apartir_notafiscalclientexmlFuncao()
        {
        }

        public fnc_gerar_cte_apartir_notafiscalclientexmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Nine object values are sent by position, with the issuer code and sequence last.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_gerar_cte_apartir_notafiscalclientexml> Executar(object p1, object p2, object p3, object p4, object p5, object p6, object p7, object pUsuariocodigoemissor, object pSequencia)
        {
            return ExecutarFuncao("fnc_gerar_cte_apartir_notafiscalclientexml", p1, p2, p3, p4, p5, p6, p7, pUsuariocodigoemissor, pSequencia);
        }
    }
}
