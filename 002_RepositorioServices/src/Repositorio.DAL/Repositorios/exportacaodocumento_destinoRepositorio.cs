/*
 * Repository for exportacaodocumento_destino with one lookup that walks from an exported file back
 * to its destination through the horario status table.
 */
using Repositorio.DAL.Repositorios.Base;
using System.Linq;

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

        /// <summary>
        /// Destino da exportação de documento que gerou a exportação de arquivo pIdExportacaoArquivo.
        /// </summary>
        public Repositorio.Entidades.Repositorios.exportacaodocumento_destino BuscarDestinoOAuth2(long pIdExportacaoArquivo)
        {
            // The join goes through the exportacaodocumento_destino_horario_status rows whose
            // idexportacaoarquivo matches. There is no ORDER BY, so when several rows match, the
            // first one the database yields is returned; no match gives null.
            return Ler("SELECT d.* FROM exportacaodocumento_destino d"
                + " JOIN exportacaodocumento_destino_horario_status s ON s.idexportacaodocumentodestino = d.id WHERE s.idexportacaoarquivo = @p0", pIdExportacaoArquivo).FirstOrDefault();
        }
    }
}
