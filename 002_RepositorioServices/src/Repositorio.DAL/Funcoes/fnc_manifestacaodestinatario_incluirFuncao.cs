/*
 * Passes five values to fnc_manifestacaodestinatario_incluir and returns its first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_manifestacaodestinatario_incluirFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_manifestacaodestinatario_incluir>
    {
        public fnc_manifestacaodestinatario_incluirFuncao()
        {
        }

        public fnc_manifestacaodestinatario_incluirFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pGrupo, pEmpresa and pCodigo are object and may be null. p4 is a string and pTpAmb is an
        /// int, and all five are passed in this order.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_manifestacaodestinatario_incluir Executar(object pGrupo, object pEmpresa, object pCodigo, string p4, int pTpAmb)
        {
            return ExecutarFuncao("fnc_manifestacaodestinatario_incluir", pGrupo, pEmpresa, pCodigo, p4, pTpAmb).FirstOrDefault();
        }
    }
}
