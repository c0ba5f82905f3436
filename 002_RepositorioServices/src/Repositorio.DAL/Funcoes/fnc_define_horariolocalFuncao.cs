using System;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    public class fnc_define_horariolocalFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_define_horariolocal>
    {
        public fnc_define_horariolocalFuncao()
        {
        }

        public fnc_define_horariolocalFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public DateTime? Executar(object p1, object p2, object p3, int p4, object p5, int p6, int p7, int p8)
        {
            return Contexto.Consultar<DateTime?>("SELECT * FROM fnc_define_horariolocal(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", p1, p2, p3, p4, p5, p6, p7, p8).FirstOrDefault();
        }

        public Repositorio.Entidades.Funcoes.fnc_define_horariolocal Executar(object pGrupo, object pEmpresa, object pCodigo)
        {
            return ExecutarFuncao("fnc_define_horariolocal", pGrupo, pEmpresa, pCodigo).FirstOrDefault();
        }
    }
}
