/*
 * Declares only the two constructors for fnc_gerar_mdfe and adds no Executar method of its own.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerar_mdfeFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerar_mdfe>
    {
        public fnc_gerar_mdfeFuncao()
        {
        }

        public fnc_gerar_mdfeFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
