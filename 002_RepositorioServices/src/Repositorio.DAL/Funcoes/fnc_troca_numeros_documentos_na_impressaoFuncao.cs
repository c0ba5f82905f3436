/*
 * Declares only two constructors, one of which passes a DbContext to the base, and no Executar
 * method, so any use goes through members inherited from FuncaoBase.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_troca_numeros_documentos_na_impressaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_troca_numeros_documentos_na_impressao>
    {
        public fnc_troca_numeros_documentos_na_impressaoFuncao()
        {
        }

        public fnc_troca_numeros_documentos_na_impressaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
