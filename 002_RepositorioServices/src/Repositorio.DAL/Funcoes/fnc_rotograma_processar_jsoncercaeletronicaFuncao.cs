/*
 * Forwards nine values, among them pVeiculorotograma, to
 * fnc_rotograma_processar_jsoncercaeletronica and returns the first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_rotograma_processar_jsoncercaeletronicaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_rotograma_processar_jsoncercaeletronica>
    {
        public fnc_rotograma_processar_jsoncercaeletronicaFuncao()
        {
        }

        public fnc_rotograma_processar_jsoncercaeletronicaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p1 is a string; p2 to p4 and p8 are ints; p5, p6, pVeiculorotograma and p9 are object.
        /// All nine are passed on in exactly this order.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_rotograma_processar_jsoncercaeletronica Executar(string p1, int p2, int p3, int p4, object p5, object p6, object pVeiculorotograma, int p8, object p9)
        {
            return ExecutarFuncao("fnc_rotograma_processar_jsoncercaeletronica", p1, p2, p3, p4, p5, p6, pVeiculorotograma, p8, p9).FirstOrDefault();
        }
    }
}
