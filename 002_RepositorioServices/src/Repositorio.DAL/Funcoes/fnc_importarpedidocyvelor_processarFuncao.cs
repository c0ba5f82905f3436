/*
 * Forwards twelve values to fnc_importarpedidocyvelor_processar and returns the first result row.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_importarpedidocyvelor_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_importarpedidocyvelor_processar>
    {
        public fnc_importarpedidocyvelor_processarFuncao()
        {
        }

        public fnc_importarpedidocyvelor_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Most parameters are object, so any value compiles. The two dates are nullable and p12 is
        /// an int. A null date is passed on as null, since no conversion happens here.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_importarpedidocyvelor_processar Executar(object pGrupo, object pEmpresa, object pCodigo, object pIdintegsilv, object pId, object p6, DateTime? pDt_entrega, DateTime? pDt_hr_coleta, object pRemetente, object pDestinatario, object pItens, int p12)
        {
            return ExecutarFuncao("fnc_importarpedidocyvelor_processar", pGrupo, pEmpresa, pCodigo, pIdintegsilv, pId, p6, pDt_entrega, pDt_hr_coleta, pRemetente, pDestinatario, pItens, p12).FirstOrDefault();
        }
    }
}
