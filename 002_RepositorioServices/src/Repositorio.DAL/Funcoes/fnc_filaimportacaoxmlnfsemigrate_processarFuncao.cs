/*
 * Calls fnc_filaimportacaoxmlnfsemigrate_processar for one date window and returns the first
 * result row, or the default value.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_filaimportacaoxmlnfsemigrate_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_filaimportacaoxmlnfsemigrate_processar>
    {
        public fnc_filaimportacaoxmlnfsemigrate_processarFuncao()
        {
        }

        public fnc_filaimportacaoxmlnfsemigrate_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pDataInicial and pDataFinal are non-nullable DateTime values, so callers must always
        /// supply both ends of the window.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_filaimportacaoxmlnfsemigrate_processar Executar(int p1, object pGrupo, object pEmpresa, object pFilial, int p5, DateTime pDataInicial, DateTime pDataFinal, int p8)
        {
            return ExecutarFuncao("fnc_filaimportacaoxmlnfsemigrate_processar", p1, pGrupo, pEmpresa, pFilial, p5, pDataInicial, pDataFinal, p8).FirstOrDefault();
        }
    }
}
