using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class integracaomercadolivre_detalhedocumentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento>
    {
        public integracaomercadolivre_detalhedocumentoRepositorio()
        {
        }

        public integracaomercadolivre_detalhedocumentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public integracaomercadolivre_detalhedocumentoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public List<Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento> BuscarPendenteDownload(object pId)
        {
            throw new NotImplementedException();
        }
    }
}
