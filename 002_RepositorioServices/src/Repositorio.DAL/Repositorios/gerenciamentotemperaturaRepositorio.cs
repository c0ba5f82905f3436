using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentotemperaturaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciamentotemperatura>
    {
        public gerenciamentotemperaturaRepositorio()
        {
        }

        public gerenciamentotemperaturaRepositorio(object pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.gerenciamentotemperatura RetornaOUltimoGerenciamentoEmAbertoDaPlaca(object pPlaca)
        {
            throw new NotImplementedException();
        }
    }
}
