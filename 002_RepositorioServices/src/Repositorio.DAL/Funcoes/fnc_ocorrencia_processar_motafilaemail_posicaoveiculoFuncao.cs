/*
 * Runs fnc_ocorrencia_processar_motafilaemail_posicaoveiculo for one id and returns a string. It
 * queries through Contexto.Consultar rather than ExecutarFuncao.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_ocorrencia_processar_motafilaemail_posicaoveiculoFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_ocorrencia_processar_motafilaemail_posicaoveiculo>
    {
        public fnc_ocorrencia_processar_motafilaemail_posicaoveiculoFuncao()
        {
        }

        public fnc_ocorrencia_processar_motafilaemail_posicaoveiculoFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public string Executar(object pId)
        {
            // @p0 takes pId. The first string returned is kept, or null when there is no row.
            return Contexto.Consultar<string>("SELECT * FROM fnc_ocorrencia_processar_motafilaemail_posicaoveiculo(@p0)", pId).FirstOrDefault();
        }
    }
}
