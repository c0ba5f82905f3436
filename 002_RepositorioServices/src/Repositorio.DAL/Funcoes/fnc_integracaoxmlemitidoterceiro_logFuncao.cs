namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Grava o erro de importação de um documento emitido por terceiro (integracaoxmlemitidoterceiro_log).
    /// </summary>
    public class fnc_integracaoxmlemitidoterceiro_log : FuncaoBase<object>
    {
        public fnc_integracaoxmlemitidoterceiro_log(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Executar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pChaveacesso, string pMensagemLog)
        {
            ExecutarFuncao("fnc_integracaoxmlemitidoterceiro_log", pGrupo, pEmpresa, pFilial, pUnidade, pChaveacesso, pMensagemLog);
        }
    }
}
