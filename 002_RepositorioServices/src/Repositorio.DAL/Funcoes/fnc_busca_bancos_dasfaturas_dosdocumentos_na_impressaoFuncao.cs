/*
 * Exposes fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressao only through the inherited
 * ExecuteProc, whose arguments must already be SQL literals such as 'text' or NULL.
 */
namespace Repositorio.DAL.Funcoes
{
    public class fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressao>
    {
        public fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao()
        {
        }

        public fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
