/*
 * Reads one row from fnc_arquivodigital_retornar for the given sequence, bound as @p0;
 * FirstOrDefault drops any further rows and gives the default when none is returned.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_arquivodigital_retornarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_arquivodigital_retornar>
    {
        public fnc_arquivodigital_retornarFuncao()
        {
        }

        public fnc_arquivodigital_retornarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_arquivodigital_retornar Executar(object pSequencia)
        {
            return ExecutarFuncao("fnc_arquivodigital_retornar", pSequencia).FirstOrDefault();
        }
    }
}
