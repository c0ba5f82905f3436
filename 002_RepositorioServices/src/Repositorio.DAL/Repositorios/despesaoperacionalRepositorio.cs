using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class despesaoperacionalRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.despesaoperacional>
    {
        public despesaoperacionalRepositorio()
        {
        }

        public despesaoperacionalRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.despesaoperacional> BuscarFilaDespesaOperacional(DateTime pDataDespesaOperacional)
        {
            throw new NotImplementedException();
        }
    }
}
