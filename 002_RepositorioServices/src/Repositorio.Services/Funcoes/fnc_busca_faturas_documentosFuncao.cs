namespace Repositorio.Services.Funcoes
{
    public class fnc_busca_faturas_documentosFuncao
    {
        public fnc_busca_faturas_documentosFuncao()
        {
        }

        public fnc_busca_faturas_documentosFuncao(System.Data.Entity.DbContext p1)
        {
        }
    }
}
