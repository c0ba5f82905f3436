/*
 * Runs fnc_arquivoedi_prefatura_processar_vinculo_documento with eight values bound in order as
 * @p0 to @p7 and returns only its first row, or the default when none.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_arquivoedi_prefatura_processar_vinculo_documentoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_arquivoedi_prefatura_processar_vinculo_documento>
    {
        public fnc_arquivoedi_prefatura_processar_vinculo_documentoFuncao()
        {
        }

        public fnc_arquivoedi_prefatura_processar_vinculo_documentoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_arquivoedi_prefatura_processar_vinculo_documento Executar(object p1, int p2, object pGrupo, object pEmpresa, object p5, object p6, object p7, object p8)
        {
            // pGrupo and pEmpresa sit third and fourth, so they become @p2 and @p3; keep the order
            // when editing.
            return ExecutarFuncao("fnc_arquivoedi_prefatura_processar_vinculo_documento", p1, p2, pGrupo, pEmpresa, p5, p6, p7, p8).FirstOrDefault();
        }
    }
}
