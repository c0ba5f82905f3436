/*
 * Calls fnc_manifestoeletronico_importarxml_gerarmdfe with seven values and returns the full list
 * of rows it produces.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_manifestoeletronico_importarxml_gerarmdfeFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_manifestoeletronico_importarxml_gerarmdfe>
    {
        public fnc_manifestoeletronico_importarxml_gerarmdfeFuncao()
        {
        }

        public fnc_manifestoeletronico_importarxml_gerarmdfeFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Every parameter is object, so the compiler checks neither type nor order. Only the
        /// position of each argument ties it to a parameter of the database function.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_manifestoeletronico_importarxml_gerarmdfe> Executar(object p1, object p2, object p3, object p4, object pUsuariocodigoemissor, object p6, object pSequencia)
        {
            return ExecutarFuncao("fnc_manifestoeletronico_importarxml_gerarmdfe", p1, p2, p3, p4, pUsuariocodigoemissor, p6, pSequencia);
        }
    }
}
