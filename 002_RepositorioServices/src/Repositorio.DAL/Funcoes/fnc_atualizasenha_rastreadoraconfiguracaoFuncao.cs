/*
 * Calls fnc_atualizasenha_rastreadoraconfiguracao with a configuration id and the new password as
 * parameters @p0 and @p1, so the password text is never joined into the SQL string; returns the
 * first row or the default.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_atualizasenha_rastreadoraconfiguracaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_atualizasenha_rastreadoraconfiguracao>
    {
        public fnc_atualizasenha_rastreadoraconfiguracaoFuncao()
        {
        }

        public fnc_atualizasenha_rastreadoraconfiguracaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_atualizasenha_rastreadoraconfiguracao Executar(int pIdRastreadoraConfiguracao, string pNovaSenha)
        {
            return ExecutarFuncao("fnc_atualizasenha_rastreadoraconfiguracao", pIdRastreadoraConfiguracao, pNovaSenha).FirstOrDefault();
        }
    }
}
