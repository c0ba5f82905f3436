/*
 * Repository for preexportacaoarquivo_composicao_arquivo rows. Incluir stages one entity through
 * the base Adicionar, and ExcluirAntigosComErro removes old rows with raw SQL.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class preexportacaoarquivo_composicao_arquivoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.preexportacaoarquivo_composicao_arquivo>
    {
        public preexportacaoarquivo_composicao_arquivoRepositorio()
        {
        }

        public preexportacaoarquivo_composicao_arquivoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Calls only Adicionar; this method issues no SaveAll itself.
        /// </summary>
        public void Incluir(Repositorio.Entidades.Repositorios.preexportacaoarquivo_composicao_arquivo pPea)
        {
            Adicionar(pPea);
        }

        /// <summary>
        /// Exclui os arquivos das composições de pré-exportação com erro no processamento incluídos antes de pDataLimite.
        /// </summary>
        public int ExcluirAntigosComErro(DateTime pDataLimite)
        {
            // The PostgreSQL DELETE ... USING joins each file to its composition. It removes files
            // whose composition has situacao 3 and whose dtinc is strictly before pDataLimite,
            // sent as parameter @p0, and returns whatever Contexto.Executar returns.
            return Contexto.Executar("DELETE FROM preexportacaoarquivo_composicao_arquivo a USING preexportacaoarquivo_composicao c"
                + " WHERE c.id = a.idpreexportacaoarquivocomp AND c.situacao = 3 AND a.dtinc < @p0", pDataLimite);
        }
    }
}
