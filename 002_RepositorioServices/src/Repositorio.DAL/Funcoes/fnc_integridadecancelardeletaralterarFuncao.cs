/*
 * Runs fnc_integridadecancelardeletaralterar with thirteen arguments and returns a single string.
 * It queries through Contexto.Consultar instead of ExecutarFuncao.
 */
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_integridadecancelardeletaralterarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_integridadecancelardeletaralterar>
    {
        public fnc_integridadecancelardeletaralterarFuncao()
        {
        }

        public fnc_integridadecancelardeletaralterarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public string Executar(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia, object p9, object p10, int p11, int pCodigoUsuario, object p13)
        {
            // Placeholders @p0 to @p12 bind positionally to the thirteen arguments, so
            // pTipoDocumento fills @p0 and p13 fills @p12. The first string returned is kept, or
            // null when the query gives no row.
            return Contexto.Consultar<string>("SELECT * FROM fnc_integridadecancelardeletaralterar(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)", pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia, p9, p10, p11, pCodigoUsuario, p13).FirstOrDefault();
        }
    }
}
