/*
 * Runs fnc_averbacaoseguro_incluir with twelve values bound as @p0 to @p11 and discards whatever
 * rows it returns.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_averbacaoseguro_incluirFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_averbacaoseguro_incluir>
    {
        public fnc_averbacaoseguro_incluirFuncao()
        {
        }

        public fnc_averbacaoseguro_incluirFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Executar(int p1, int p2, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object pNumero_, object p11, int p12)
        {
            // The returned list is dropped, so callers see no row of output; keep the argument
            // order in step with the SQL signature, since positions bind by index.
            ExecutarFuncao("fnc_averbacaoseguro_incluir", p1, p2, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, pNumero_, p11, p12);
        }
    }
}
