/*
 * Wraps the database function fnc_usuario_processar_sessao. Executar passes the given timestamp as
 * its only argument and returns the first result row, or the type's default value when no row
 * comes back.
 */
using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_usuario_processar_sessaoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_usuario_processar_sessao>
    {
        public fnc_usuario_processar_sessaoFuncao()
        {
        }

        public fnc_usuario_processar_sessaoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_usuario_processar_sessao Executar(DateTime pNow)
        {
            return ExecutarFuncao("fnc_usuario_processar_sessao", pNow).FirstOrDefault();
        }
    }
}
