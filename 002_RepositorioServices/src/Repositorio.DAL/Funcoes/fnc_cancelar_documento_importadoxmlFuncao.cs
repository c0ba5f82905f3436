/*
 * Defines no Executar; fnc_cancelar_documento_importadoxml is called through the inherited
 * ExecuteProc, whose arguments are inserted as written SQL literals.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_cancelar_documento_importadoxmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_cancelar_documento_importadoxml>
    {
        public fnc_cancelar_documento_importadoxmlFuncao()
        {
        }

        public fnc_cancelar_documento_importadoxmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
