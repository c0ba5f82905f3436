/*
 * Has no Executar of its own; callers reach fnc_busca_dados_imprimir through the inherited
 * ExecuteProc with SQL-literal arguments.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_busca_dados_imprimirFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_busca_dados_imprimir>
    {
        public fnc_busca_dados_imprimirFuncao()
        {
        }

        public fnc_busca_dados_imprimirFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
