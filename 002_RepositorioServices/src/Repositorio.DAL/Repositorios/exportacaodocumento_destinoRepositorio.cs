using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaodocumento_destinoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaodocumento_destino>
    {
        public exportacaodocumento_destinoRepositorio()
        {
        }

        public exportacaodocumento_destinoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.exportacaodocumento_destino BuscarDestinoOAuth2(long pIdExportacaoDocumento)
        {
            throw new NotImplementedException();
        }
    }
}
