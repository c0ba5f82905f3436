/*
 * Has the same shape as the atualizartemperatura wrapper, but calls
 * fnc_gerenciamentotemperatura_retornadados_enviartemperatura: one long id goes in and the first
 * result row comes out.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerenciamentotemperatura_retornadados_enviartemperaturaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerenciamentotemperatura_retornadados_enviartemperatura>
    {
        public fnc_gerenciamentotemperatura_retornadados_enviartemperaturaFuncao()
        {
        }

        public fnc_gerenciamentotemperatura_retornadados_enviartemperaturaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_gerenciamentotemperatura_retornadados_enviartemperatura Executar(long pId)
        {
            // Only the first row is returned. No rows gives the default value rather than an
            // exception.
            return ExecutarFuncao("fnc_gerenciamentotemperatura_retornadados_enviartemperatura", pId).FirstOrDefault();
        }
    }
}
