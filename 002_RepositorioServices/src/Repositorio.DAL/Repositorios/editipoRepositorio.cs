using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class editipoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.editipo>
    {
        public editipoRepositorio()
        {
        }

        public editipoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Executa o comando (INSERT montado pela importação EDI) na transação do contexto.
        /// </summary>
        public void ExecutaSemRetornoSQL(string pQueryRun)
        {
            Contexto.Executar(pQueryRun);
        }
    }
}
