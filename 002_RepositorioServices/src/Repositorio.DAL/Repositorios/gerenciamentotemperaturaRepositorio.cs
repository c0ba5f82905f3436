/*
 * Repository for gerenciamentotemperatura that adds a lookup of a single plate's most recent
 * matching record, filtered through the base Get and sorted by id.
 */
using Repositorio.DAL.Repositorios.Base;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentotemperaturaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciamentotemperatura>
    {
        public gerenciamentotemperaturaRepositorio()
        {
        }

        public gerenciamentotemperaturaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// O último gerenciamento aprovado da placa cuja viagem ainda não foi encerrada.
        /// </summary>
        public Repositorio.Entidades.Repositorios.gerenciamentotemperatura RetornaOUltimoGerenciamentoEmAbertoDaPlaca(string pPlaca)
        {
            // "Latest" here means highest id, not latest date. For example, if open rows with
            // situacao 3 and ids 10 and 15 exist for the plate, 15 is returned. The plate must
            // match exactly, and null comes back when nothing qualifies.
            return Get(x => x.placa == pPlaca && x.situacao == 3 && x.dtencerramentoviagem == null).OrderByDescending(x => x.id).FirstOrDefault();
        }
    }
}
