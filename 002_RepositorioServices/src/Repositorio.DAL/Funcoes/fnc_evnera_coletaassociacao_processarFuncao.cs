/*
 * Calls fnc_evnera_coletaassociacao_processar and returns only the first result row, or the
 * default value when the result is empty.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_evnera_coletaassociacao_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_evnera_coletaassociacao_processar>
    {
        public fnc_evnera_coletaassociacao_processarFuncao()
        {
        }

        public fnc_evnera_coletaassociacao_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Fourteen object values are sent: the document key, the vehicle, three trailers, the
        /// driver, then p13 and p14. Unused trailer slots can be passed as null because every slot
        /// is object.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_evnera_coletaassociacao_processar Executar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero, object pVeiculo, object pCarreta1, object pCarreta2, object pCarreta3, object pMotorista, object p13, object p14)
        {
            return ExecutarFuncao("fnc_evnera_coletaassociacao_processar", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pMotorista, p13, p14).FirstOrDefault();
        }
    }
}
