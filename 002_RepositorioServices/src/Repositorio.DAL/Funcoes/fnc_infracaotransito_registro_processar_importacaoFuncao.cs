/*
 * Passes twenty-two values to fnc_infracaotransito_registro_processar_importacao in one call and
 * returns the first result row of that database function.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_infracaotransito_registro_processar_importacaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_infracaotransito_registro_processar_importacao>
    {
        public fnc_infracaotransito_registro_processar_importacaoFuncao()
        {
        }

        public fnc_infracaotransito_registro_processar_importacaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pGrupo and pEmpresa are ints, p5 is a required DateTime, p6 is a nullable one, p10 to
        /// p12 are nullable decimals and p20 is a string. The rest are object and go through as
        /// given, so an unset nullable stays null.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_infracaotransito_registro_processar_importacao Executar(int pGrupo, int pEmpresa, object pPlaca, object pRenavam, DateTime p5, DateTime? p6, object pCodigo_infracao, object pDesdobramento, object pDescricao, decimal? p10, decimal? p11, decimal? p12, object pLocal_infracao, object pMunicipio, object pGuia, object pAit, object pCodigo_orgao, object pBoleto, object pOrgao, string p20, object p21, object pExtrato)
        {
            return ExecutarFuncao("fnc_infracaotransito_registro_processar_importacao", pGrupo, pEmpresa, pPlaca, pRenavam, p5, p6, pCodigo_infracao, pDesdobramento, pDescricao, p10, p11, p12, pLocal_infracao, pMunicipio, pGuia, pAit, pCodigo_orgao, pBoleto, pOrgao, p20, p21, pExtrato).FirstOrDefault();
        }
    }
}
