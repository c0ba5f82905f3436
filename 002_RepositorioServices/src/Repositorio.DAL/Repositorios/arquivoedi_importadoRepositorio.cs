using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class arquivoedi_importadoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.arquivoedi_importado>
    {
        public arquivoedi_importadoRepositorio()
        {
        }

        public arquivoedi_importadoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void atualizaProcessada(object pId, int p2)
        {
            throw new NotImplementedException();
        }
    }
}
