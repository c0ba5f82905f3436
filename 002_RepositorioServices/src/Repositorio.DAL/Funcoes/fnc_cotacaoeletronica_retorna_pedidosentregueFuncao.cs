/*
 * Returns every row of fnc_cotacaoeletronica_retorna_pedidosentregue; with no arguments the join
 * is empty, so the query is SELECT * FROM fnc_cotacaoeletronica_retorna_pedidosentregue() and the
 * parameter array is empty.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_cotacaoeletronica_retorna_pedidosentregueFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_cotacaoeletronica_retorna_pedidosentregue>
    {
        public fnc_cotacaoeletronica_retorna_pedidosentregueFuncao()
        {
        }

        public fnc_cotacaoeletronica_retorna_pedidosentregueFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_cotacaoeletronica_retorna_pedidosentregue> Executar()
        {
            return ExecutarFuncao("fnc_cotacaoeletronica_retorna_pedidosentregue");
        }
    }
}
