using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_converte_dataFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_converte_data>
    {
        public fnc_converte_dataFuncao()
        {
        }

        public fnc_converte_dataFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_converte_data Executar(string pConteudoCampo, object pMascara, object pTipocamposql)
        {
            return ExecutarFuncao("fnc_converte_data", pConteudoCampo, pMascara, pTipocamposql).FirstOrDefault();
        }
    }
}
