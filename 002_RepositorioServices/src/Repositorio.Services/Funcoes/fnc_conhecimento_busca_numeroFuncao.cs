namespace Repositorio.Services.Funcoes
{
    public class fnc_conhecimento_busca_numeroFuncao
    {
        public fnc_conhecimento_busca_numeroFuncao()
        {
        }

        public fnc_conhecimento_busca_numeroFuncao(System.Data.Entity.DbContext p1)
        {
        }
    }
}
