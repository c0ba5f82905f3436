using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoradocumentalveiculo_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciadoradocumentalveiculo_log>
    {
        public gerenciadoradocumentalveiculo_logRepositorio()
        {
        }

        public gerenciadoradocumentalveiculo_logRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Apaga o log das consultas de multas (origem 3, gravado pela integração Smartec).
        /// </summary>
        public void LimparLogMultas()
        {
            Excluir(x => x.origem == 3);
            SaveAll();
        }
    }
}
