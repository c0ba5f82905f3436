/*
 * Wraps fnc_rotograma_processar_otimizacaoentregas with two overloads that differ by a trailing
 * bool, and each returns the first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_rotograma_processar_otimizacaoentregasFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_rotograma_processar_otimizacaoentregas>
    {
        public fnc_rotograma_processar_otimizacaoentregasFuncao()
        {
        }

        public fnc_rotograma_processar_otimizacaoentregasFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// In the seven-argument form, pVeiculorotograma sits fifth and the int p6 sits sixth.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_rotograma_processar_otimizacaoentregas Executar(string p1, int p2, int p3, int p4, object pVeiculorotograma, int p6, object p7)
        {
            return ExecutarFuncao("fnc_rotograma_processar_otimizacaoentregas", p1, p2, p3, p4, pVeiculorotograma, p6, p7).FirstOrDefault();
        }

        /// <summary>
        /// In the eight-argument form, pDescricaoRetorno takes the slot of p7 in the other
        /// overload, and p8 is appended as an extra bool, so the database receives one more
        /// argument than in the first overload.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_rotograma_processar_otimizacaoentregas Executar(string p1, int p2, int p3, int p4, object pVeiculorotograma, int p6, object pDescricaoRetorno, bool p8)
        {
            return ExecutarFuncao("fnc_rotograma_processar_otimizacaoentregas", p1, p2, p3, p4, pVeiculorotograma, p6, pDescricaoRetorno, p8).FirstOrDefault();
        }
    }
}
