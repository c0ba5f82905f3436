/*
 * Returns the full list from fnc_gerardocumentoautomatico_processar_conhecimentocalcular.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_conhecimentocalcularFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_conhecimentocalcular>
    {
        public fnc_gerardocumentoautomatico_processar_conhecimentocalcularFuncao()
        {
        }

        public fnc_gerardocumentoautomatico_processar_conhecimentocalcularFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Ten object values are followed by the int pQtdXmlProcessarInteracao. That int is the
        /// only argument that cannot be null.
        /// </summary>
        public List<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_conhecimentocalcular> Executar(object pUsuariocodigoemissor, object pSequencia, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, int pQtdXmlProcessarInteracao)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_conhecimentocalcular", pUsuariocodigoemissor, pSequencia, p3, p4, p5, p6, p7, p8, p9, p10, pQtdXmlProcessarInteracao);
        }
    }
}
