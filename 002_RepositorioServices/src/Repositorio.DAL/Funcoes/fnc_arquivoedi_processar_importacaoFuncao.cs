/*
 * Runs fnc_arquivoedi_processar_importacao for one EDI import and returns its first result row, or
 * the default if the function returns none.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_arquivoedi_processar_importacaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_arquivoedi_processar_importacao>
    {
        public fnc_arquivoedi_processar_importacaoFuncao()
        {
        }

        public fnc_arquivoedi_processar_importacaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_arquivoedi_processar_importacao Executar(int pCodigoUsuario, long pIdImportacaoEdi, long? pIdArquivoEdiImportado, string p4, string pParametrosAdicionais)
        {
            // The five values become @p0 to @p4; a pIdArquivoEdiImportado without a value is boxed
            // as a null reference.
            return ExecutarFuncao("fnc_arquivoedi_processar_importacao", pCodigoUsuario, pIdImportacaoEdi, pIdArquivoEdiImportado, p4, pParametrosAdicionais).FirstOrDefault();
        }
    }
}
