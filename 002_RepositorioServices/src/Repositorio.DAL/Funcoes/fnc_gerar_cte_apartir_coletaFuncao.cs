/*
 * Returns the full list from fnc_gerar_cte_apartir_coleta.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerar_cte_apartir_coletaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerar_cte_apartir_coleta>
    {
        public fnc_gerar_cte_apartir_coletaFuncao()
        {
        }

        public fnc_gerar_cte_apartir_coletaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Eleven object key values are followed by two ints: a day cutoff and
        /// pQtdXmlProcessarInteracao. Those ints are the only values here that cannot be null.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_gerar_cte_apartir_coleta> Executar(object p1, object p2, object p3, object p4, object pDiferenciadornumero, object pSerie, object pNumero, object p8, object p9, object pUsuariocodigoemissor, object pSequencia, int pDiaCorteVinculoXMLColeta, int pQtdXmlProcessarInteracao)
        {
            return ExecutarFuncao("fnc_gerar_cte_apartir_coleta", p1, p2, p3, p4, pDiferenciadornumero, pSerie, pNumero, p8, p9, pUsuariocodigoemissor, pSequencia, pDiaCorteVinculoXMLColeta, pQtdXmlProcessarInteracao);
        }
    }
}
