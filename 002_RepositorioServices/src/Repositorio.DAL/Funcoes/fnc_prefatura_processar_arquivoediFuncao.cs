/*
 * Forwards eleven values to fnc_prefatura_processar_arquivoedi and returns the first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_prefatura_processar_arquivoediFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_prefatura_processar_arquivoedi>
    {
        public fnc_prefatura_processar_arquivoediFuncao()
        {
        }

        public fnc_prefatura_processar_arquivoediFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p1, p4, p5 and p10 are ints and pCnpjCpfCliente is a string. The rest are object, so a
        /// value of the wrong kind in those positions still compiles, and only the order here ties
        /// each one to its function parameter.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_prefatura_processar_arquivoedi Executar(int p1, object pGrupo, object pEmpresa, int p4, int p5, object p6, object p7, object p8, string pCnpjCpfCliente, int p10, object p11)
        {
            return ExecutarFuncao("fnc_prefatura_processar_arquivoedi", p1, pGrupo, pEmpresa, p4, p5, p6, p7, p8, pCnpjCpfCliente, p10, p11).FirstOrDefault();
        }
    }
}
