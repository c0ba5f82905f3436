/*
 * Fetches every row that fnc_integracao_evnera_programacaoembarque_pendente_envio returns. The
 * function takes no arguments, so which rows come back is decided entirely by the database
 * function.
 */
using System.Collections.Generic;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_programacaoembarque_pendente_envio>
    {
        public fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao()
        {
        }

        public fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_programacaoembarque_pendente_envio> Executar()
        {
            // The list from ExecutarFuncao is returned as it is, unlike the single-row wrappers,
            // which call FirstOrDefault.
            return ExecutarFuncao("fnc_integracao_evnera_programacaoembarque_pendente_envio");
        }
    }
}
