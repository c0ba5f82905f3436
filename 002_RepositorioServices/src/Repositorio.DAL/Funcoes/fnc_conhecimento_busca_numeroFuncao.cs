/*
 * Only constructors here; fnc_conhecimento_busca_numero is called through the inherited
 * ExecuteProc, with each argument already written as an SQL literal.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_conhecimento_busca_numeroFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_conhecimento_busca_numero>
    {
        public fnc_conhecimento_busca_numeroFuncao()
        {
        }

        public fnc_conhecimento_busca_numeroFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
