/*
 * Calls fnc_shipment_verifica_condicao with a long pI and a pTabela object, and discards any
 * result rows.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_shipment_verifica_condicaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_shipment_verifica_condicao>
    {
        public fnc_shipment_verifica_condicaoFuncao()
        {
        }

        public fnc_shipment_verifica_condicaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Executar(long pI, object pTabela)
        {
            // Nothing comes back to the caller; only the effect of the database call counts.
            ExecutarFuncao("fnc_shipment_verifica_condicao", pI, pTabela);
        }
    }
}
