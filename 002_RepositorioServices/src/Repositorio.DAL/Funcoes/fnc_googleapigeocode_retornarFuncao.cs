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

        /// <summary>
        /// Configuração ativa da API do Google (chave e endereços das APIs Geocode e Directions), ou erro com a mensagem.
        /// </summary>
        public Repositorio.Entidades.Funcoes.fnc_googleapigeocode_retornar Executar(int nomeServicoWindows, int incluirlogchamada, int exibirexcecaoservico)
        {
            return ExecutarFuncao("fnc_googleapigeocode_retornar", nomeServicoWindows, incluirlogchamada, exibirexcecaoservico).FirstOrDefault();
        }
    }
}
