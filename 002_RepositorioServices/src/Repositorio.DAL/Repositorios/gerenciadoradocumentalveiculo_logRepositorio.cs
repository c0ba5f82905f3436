using Repositorio.DAL.Repositorios.Base;
using System;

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

        public void LimparLogMultas()
        {
            throw new NotImplementedException();
        }
    }
}
