using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Gera o contrato de frete (PEF) da coleta do registro de geração automática, pendente de transmissão (ThreadPEF).
    /// </summary>
    public class fnc_gerardocumentoautomatico_processar_pefFuncao : FuncaoBase<Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_pef>
    {
        public fnc_gerardocumentoautomatico_processar_pefFuncao(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Funcoes.fnc_gerardocumentoautomatico_processar_pef Executar(int pUsuariocodigoemissor, int pSequencia)
        {
            return ExecutarFuncao("fnc_gerardocumentoautomatico_processar_pef", pUsuariocodigoemissor, pSequencia).FirstOrDefault();
        }
    }
}
