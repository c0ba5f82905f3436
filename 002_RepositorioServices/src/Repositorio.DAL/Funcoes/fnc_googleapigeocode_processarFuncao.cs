using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_googleapigeocode_processarFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_googleapigeocode_processar>
    {
        public fnc_googleapigeocode_processarFuncao()
        {
        }

        public fnc_googleapigeocode_processarFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_googleapigeocode_processar Executar(int p1, int p2, int p3, object p4, string p5, string p6, object p7, string pVComputador)
        {
            return ExecutarFuncao("fnc_googleapigeocode_processar", p1, p2, p3, p4, p5, p6, p7, pVComputador).FirstOrDefault();
        }
    }
}
