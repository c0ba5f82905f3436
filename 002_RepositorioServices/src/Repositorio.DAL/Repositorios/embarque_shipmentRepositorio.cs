/*
 * Repository for embarque_shipment with no members of its own; its three constructors forward
 * nothing, a DbContext or a log callback to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class embarque_shipmentRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.embarque_shipment>
    {
        public embarque_shipmentRepositorio()
        {
        }

        public embarque_shipmentRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public embarque_shipmentRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
