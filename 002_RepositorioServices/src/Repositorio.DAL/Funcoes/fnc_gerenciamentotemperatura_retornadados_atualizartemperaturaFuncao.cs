/*
 * Calls the database function fnc_gerenciamentotemperatura_retornadados_atualizartemperatura for
 * one id and returns its first row as the matching entity.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_gerenciamentotemperatura_retornadados_atualizartemperaturaFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerenciamentotemperatura_retornadados_atualizartemperatura>
    {
        public fnc_gerenciamentotemperatura_retornadados_atualizartemperaturaFuncao()
        {
        }

        public fnc_gerenciamentotemperatura_retornadados_atualizartemperaturaFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_gerenciamentotemperatura_retornadados_atualizartemperatura Executar(long pId)
        {
            // ExecutarFuncao returns a List of rows. FirstOrDefault keeps only the first, so any
            // extra rows are dropped, and an empty result gives the type's default value, which is
            // null for a class.
            return ExecutarFuncao("fnc_gerenciamentotemperatura_retornadados_atualizartemperatura", pId).FirstOrDefault();
        }
    }
}
