/*
 * Runs fnc_coleta_importarxml with thirteen values, bound in order as @p0 to @p12, and returns its
 * first row or the default.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_coleta_importarxmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_coleta_importarxml>
    {
        public fnc_coleta_importarxmlFuncao()
        {
        }

        public fnc_coleta_importarxmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_coleta_importarxml Executar(int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, string pXmlretorno, bool p10, bool p11, int p12, int p13)
        {
            // pXmlretorno is the ninth argument, @p8, so the XML travels as a parameter and is not
            // spliced into the SQL.
            return ExecutarFuncao("fnc_coleta_importarxml", p1, p2, p3, p4, p5, p6, p7, p8, pXmlretorno, p10, p11, p12, p13).FirstOrDefault();
        }
    }
}
