/*
 * Returns the full list from fnc_exportacaoarquivo_buscaregistro_tipoenvio.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_exportacaoarquivo_buscaregistro_tipoenvio>
    {
        public fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao()
        {
        }

        public fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pTipoEnvio and pData are nullable, so either can be sent as null. p6 is an int and
        /// always has a value.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_exportacaoarquivo_buscaregistro_tipoenvio> Executar(object p1, object p2, object p3, int? pTipoEnvio, DateTime? pData, int p6)
        {
            return ExecutarFuncao("fnc_exportacaoarquivo_buscaregistro_tipoenvio", p1, p2, p3, pTipoEnvio, pData, p6);
        }
    }
}
