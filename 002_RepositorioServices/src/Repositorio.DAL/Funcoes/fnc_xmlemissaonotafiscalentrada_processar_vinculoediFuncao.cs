/*
 * Wraps fnc_xmlemissaonotafiscalentrada_processar_vinculoedi: a typed user code and three untyped
 * values are forwarded positionally, and only the first result row is returned.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_xmlemissaonotafiscalentrada_processar_vinculoediFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_xmlemissaonotafiscalentrada_processar_vinculoedi>
    {
        public fnc_xmlemissaonotafiscalentrada_processar_vinculoediFuncao()
        {
        }

        public fnc_xmlemissaonotafiscalentrada_processar_vinculoediFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// p2 to p4 are object-typed, so any value compiles here. The function receives them in
        /// this order, right after the user code.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_xmlemissaonotafiscalentrada_processar_vinculoedi Executar(int pCodigoUsuario, object p2, object p3, object p4)
        {
            return ExecutarFuncao("fnc_xmlemissaonotafiscalentrada_processar_vinculoedi", pCodigoUsuario, p2, p3, p4).FirstOrDefault();
        }
    }
}
