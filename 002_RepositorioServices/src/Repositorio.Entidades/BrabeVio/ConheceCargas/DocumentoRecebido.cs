namespace Repositorio.Entidades.BrabeVio.ConheceCargas
{
    public class DocumentoRecebido
    {
        /// <summary>
        /// Origem do xml recebido (tipoinclusao de xmldocumentoeletronico).
        /// </summary>
        public enum StatusDocumento
        {
            Aguardando_Importacao = 1
        }
    }
}
