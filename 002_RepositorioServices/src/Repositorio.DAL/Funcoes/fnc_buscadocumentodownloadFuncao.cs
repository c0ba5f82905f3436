/*
 * Returns every row of fnc_buscadocumentodownload for one download identifier, sent as command
 * parameter @p0 rather than concatenated, so the query reads SELECT * FROM
 * fnc_buscadocumentodownload(@p0).
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_buscadocumentodownloadFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_buscadocumentodownload>
    {
        public fnc_buscadocumentodownloadFuncao()
        {
        }

        public fnc_buscadocumentodownloadFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_buscadocumentodownload> Executar(string pIdentificadorDownload)
        {
            return ExecutarFuncao("fnc_buscadocumentodownload", pIdentificadorDownload);
        }
    }
}
