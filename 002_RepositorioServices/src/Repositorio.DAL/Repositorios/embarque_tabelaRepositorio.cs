using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class embarque_tabelaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.embarque_tabela>
    {
        public embarque_tabelaRepositorio()
        {
        }

        public embarque_tabelaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public embarque_tabelaRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public void AtualizarSequenciaTabela(long pI, object pTabela)
        {
            throw new NotImplementedException();
        }
    }
}
