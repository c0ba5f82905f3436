namespace Repositorio.Services.WS.PelvivioWebRPT
{
    /// <summary>
    /// Arquivo gerado para um item de impressão (ImpItem) e a quantidade de registros que o relatório leu.
    /// </summary>
    public class RetImpItem
    {
        public byte[] arquivoGerado { get; set; }
        public int quantidadeRegistro { get; set; }
    }
}
