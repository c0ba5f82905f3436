using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_googleapigeocode_retornarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_googleapigeocode_retornar>
    {
        public fnc_googleapigeocode_retornarFuncao()
        {
        }

        public fnc_googleapigeocode_retornarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_googleapigeocode_retornar Executar(int p1, int pGrupo, int pEmpresa)
        {
            return ExecutarFuncao("fnc_googleapigeocode_retornar", p1, pGrupo, pEmpresa).FirstOrDefault();
        }
    }
}
