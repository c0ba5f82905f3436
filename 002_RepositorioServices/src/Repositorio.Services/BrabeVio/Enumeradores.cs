namespace Repositorio.Services.BrabeVio
{
    public class Enumeradores
    {
        /// <summary>
        /// Situação da requisição de consulta da Unidocs (obterResultadoConsulta).
        /// </summary>
        public enum enuAEStatusRequisicaoConsulta
        {
            /// <summary>
            /// Values start at 1, so the default value 0 matches no named member.
            /// </summary>
            Primeiro = 1,
            Intermediario = 2,
            Finalizado_Sucesso = 3,
            Finalizado_Falha = 4,
            Finalizado_Parcial = 5
        }

        /// <summary>
        /// Origem do xml incluído em xmldocumentoeletronico (tipoinclusao).
        /// </summary>
        public enum enuAEOrigem
        {
            Embarcador = 9
        }
    }
}
