/*
 * Runs fnc_dratevioi_notafiscalentrada_buscarxml and returns the first row of its result, or the
 * default value when there is none.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_dratevioi_notafiscalentrada_buscarxmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_dratevioi_notafiscalentrada_buscarxml>
    {
        public fnc_dratevioi_notafiscalentrada_buscarxmlFuncao()
        {
        }

        public fnc_dratevioi_notafiscalentrada_buscarxmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// pUg is the only value-type argument and p7 is a string. The object-typed group, company,
        /// branch, key, issuer and sequence values can carry nulls through to the function.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_dratevioi_notafiscalentrada_buscarxml Executar(object pGrupo, object pEmpresa, object pFilial, int pUg, object pChaveacesso, object pNotafiscalentradaautomaticousuarioemissor, string p7, object pSequencia)
        {
            return ExecutarFuncao("fnc_dratevioi_notafiscalentrada_buscarxml", pGrupo, pEmpresa, pFilial, pUg, pChaveacesso, pNotafiscalentradaautomaticousuarioemissor, p7, pSequencia).FirstOrDefault();
        }
    }
}
