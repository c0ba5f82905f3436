/*
 * Typed wrapper for fnc_verifica_dados_imprimir that adds only constructors, so callers use
 * whatever FuncaoBase itself exposes.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_verifica_dados_imprimirFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_verifica_dados_imprimir>
    {
        public fnc_verifica_dados_imprimirFuncao()
        {
        }

        public fnc_verifica_dados_imprimirFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
