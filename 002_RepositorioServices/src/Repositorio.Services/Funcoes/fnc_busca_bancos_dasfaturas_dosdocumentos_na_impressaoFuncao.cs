namespace Repositorio.Services.Funcoes
{
    public class fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao
    {
        public fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao()
        {
        }

        public fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao(System.Data.Entity.DbContext p1)
        {
        }
    }
}
