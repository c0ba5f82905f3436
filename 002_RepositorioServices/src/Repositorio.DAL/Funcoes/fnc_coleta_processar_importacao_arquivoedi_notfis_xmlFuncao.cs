/*
 * Passes group, company, import id, file identifier and XML to
 * fnc_coleta_processar_importacao_arquivoedi_notfis_xml and returns its first row, or the default
 * when none comes back.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_coleta_processar_importacao_arquivoedi_notfis_xmlFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_coleta_processar_importacao_arquivoedi_notfis_xml>
    {
        public fnc_coleta_processar_importacao_arquivoedi_notfis_xmlFuncao()
        {
        }

        public fnc_coleta_processar_importacao_arquivoedi_notfis_xmlFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_coleta_processar_importacao_arquivoedi_notfis_xml Executar(int pGrupo, int pEmpresa, long pIdImportacaoEdi, string pIdentificadorArquivo, string pXml)
        {
            // Bound in order as @p0 to @p4, so pXml is @p4 and reaches the database as a parameter
            // value.
            return ExecutarFuncao("fnc_coleta_processar_importacao_arquivoedi_notfis_xml", pGrupo, pEmpresa, pIdImportacaoEdi, pIdentificadorArquivo, pXml).FirstOrDefault();
        }
    }
}
