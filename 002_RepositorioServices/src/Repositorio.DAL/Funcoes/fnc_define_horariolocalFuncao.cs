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

        /// <summary>
        /// Data e hora local da filial (pTipo 1: agora; 2: a de pDataHora) no formato pFormato
        /// (1: aaaa-mm-dd hh:mi:ss; 5: aaaa-mm-ddThh:mi:ss com o fuso, como nos leiautes).
        /// </summary>
        public string Executar(object pGrupo, object pEmpresa, object pFilial, int pTipo, object pDataHora, int p6, int p7, int pFormato)
        {
            return Contexto.Consultar<string>("SELECT * FROM fnc_define_horariolocal(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", pGrupo, pEmpresa, pFilial, pTipo, pDataHora, p6, p7, pFormato).FirstOrDefault();
        }

        public Repositorio.Entidades.Funcoes.fnc_define_horariolocal Executar(object pGrupo, object pEmpresa, object pCodigo)
        {
            return ExecutarFuncao("fnc_define_horariolocal", pGrupo, pEmpresa, pCodigo).FirstOrDefault();
        }
    }
}
