/*
 * Passes pIdRastreadora, pIdMacroTd50Tmcd, pNome and the flag pPrimeiraExecucaoRastreadora to
 * fnc_processa_macrosrastreadora and returns the first result row.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_processa_macrosrastreadoraFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_processa_macrosrastreadora>
    {
        public fnc_processa_macrosrastreadoraFuncao()
        {
        }

        public fnc_processa_macrosrastreadoraFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// All four parameters are typed, so the compiler rejects a swapped int and string, though
        /// the two int ids could still be swapped unnoticed.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_processa_macrosrastreadora Executar(int pIdRastreadora, int pIdMacroTd50Tmcd, string pNome, bool pPrimeiraExecucaoRastreadora)
        {
            return ExecutarFuncao("fnc_processa_macrosrastreadora", pIdRastreadora, pIdMacroTd50Tmcd, pNome, pPrimeiraExecucaoRastreadora).FirstOrDefault();
        }
    }
}
