using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_converte_dataFuncao : FuncaoBase<System.DateTime?>
    {
        public fnc_converte_dataFuncao()
        {
        }

        public fnc_converte_dataFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Data do texto pela máscara do leiaute (formato do PostgreSQL: DD, MM, YYYY, MON, HH24, MI, SS).
        /// </summary>
        public System.DateTime? Executar(string pConteudoCampo, string pMascara, int pTipocamposql)
        {
            return ExecutarFuncao("fnc_converte_data", pConteudoCampo, pMascara, pTipocamposql).FirstOrDefault();
        }
    }
}
