/*
 * Repository for imported EDI file rows, with a direct SQL update of their status.
 */
using Repositorio.DAL.Repositorios.Base;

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

        /// <summary>
        /// Grava a situação da importação do arquivo (1 importado, 2 processado).
        /// </summary>
        public void atualizaProcessada(long pId, int pSituacaoImportado)
        {
            // @p0 binds pSituacaoImportado and @p1 binds pId, so the argument order here must
            // match the placeholders. An id with no row updates nothing.
            Contexto.Executar("UPDATE arquivoedi_importado SET situacaoimportado = @p0 WHERE id = @p1", pSituacaoImportado, pId);
        }
    }
}
