/*
 * Repository for files stored with exported files: it stages new rows through the base Adicionar
 * and deletes old ones in bulk.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaoarquivo_arquivobinarioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaoarquivo_arquivobinario>
    {
        public exportacaoarquivo_arquivobinarioRepositorio()
        {
        }

        public exportacaoarquivo_arquivobinarioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Incluir(Repositorio.Entidades.Repositorios.exportacaoarquivo_arquivobinario pOEPArqBinario)
        {
            Adicionar(pOEPArqBinario);
        }

        /// <summary>
        /// Exclui os arquivos das exportações na situação informada incluídos antes de pDataLimite.
        /// </summary>
        public int ExcluirAntigos(int pSituacaoExportacao, DateTime pDataLimite)
        {
            // The PostgreSQL DELETE ... USING joins each file to its exportacaoarquivo by id, so
            // only exports in the given situation qualify. The date test is strict, so a file
            // stamped exactly at pDataLimite stays. The count is whatever Contexto.Executar
            // returns.
            return Contexto.Executar("DELETE FROM exportacaoarquivo_arquivobinario b USING exportacaoarquivo e"
                + " WHERE e.id = b.idexportacaoarquivo AND e.situacao = @p0 AND b.dtinc < @p1", pSituacaoExportacao, pDataLimite);
        }
    }
}
