/*
 * Forwards nine values to fnc_ocorrencia_processar_integracaoplataforma and returns the first
 * result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_ocorrencia_processar_integracaoplataformaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_ocorrencia_processar_integracaoplataforma>
    {
        public fnc_ocorrencia_processar_integracaoplataformaFuncao()
        {
        }

        public fnc_ocorrencia_processar_integracaoplataformaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p1, p7 and p8 are ints. The others, pJsonRetorno included, are object and are passed on
        /// without conversion, so a string or a null reaches the function unchanged.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_ocorrencia_processar_integracaoplataforma Executar(int p1, object pGrupo, object pEmpresa, object pPedido_interno, object pId_tipo, object pDthr_gmt, int p7, int p8, object pJsonRetorno)
        {
            return ExecutarFuncao("fnc_ocorrencia_processar_integracaoplataforma", p1, pGrupo, pEmpresa, pPedido_interno, pId_tipo, pDthr_gmt, p7, p8, pJsonRetorno).FirstOrDefault();
        }
    }
}
