/*
 * Calls fnc_fatura_baixalote_processar and returns the first result row, or the default value.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_fatura_baixalote_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_fatura_baixalote_processar>
    {
        public fnc_fatura_baixalote_processarFuncao()
        {
        }

        public fnc_fatura_baixalote_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// A string leads, followed by five ints (the user code included) and a final object pId.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_fatura_baixalote_processar Executar(string p1, int pLCodigoUsuario, int p3, int p4, int p5, int p6, object pId)
        {
            return ExecutarFuncao("fnc_fatura_baixalote_processar", p1, pLCodigoUsuario, p3, p4, p5, p6, pId).FirstOrDefault();
        }
    }
}
