/*
 * Offers only constructors; fnc_busca_faturas_documentos is run through the inherited ExecuteProc,
 * which joins pre-written SQL literals into the call.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_busca_faturas_documentosFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_busca_faturas_documentos>
    {
        public fnc_busca_faturas_documentosFuncao()
        {
        }

        public fnc_busca_faturas_documentosFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
