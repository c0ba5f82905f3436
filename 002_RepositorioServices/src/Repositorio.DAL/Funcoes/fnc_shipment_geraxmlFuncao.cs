/*
 * Calls fnc_shipment_geraxml for one pSequencia and ignores whatever the function returns.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_shipment_geraxmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_shipment_geraxml>
    {
        public fnc_shipment_geraxmlFuncao()
        {
        }

        public fnc_shipment_geraxmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Executar(object pSequencia)
        {
            // The returned list is not read, so the call matters only for its effect in the
            // database.
            ExecutarFuncao("fnc_shipment_geraxml", pSequencia);
        }
    }
}
