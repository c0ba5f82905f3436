namespace Repositorio.Services.Maintenance
{
    public class Exportacao
    {
        /// <summary>
        /// Situação do registro de exportação de arquivo (exportacaoarquivo.situacao).
        /// </summary>
        public enum ExportacaoArquivoSituacao
        {
            /// <summary>
            /// Persisted in exportacaoarquivo.situacao, so keep these numbers unchanged.
            /// </summary>
            Enviado = 2,
            Errado = 3
        }
    }
}
