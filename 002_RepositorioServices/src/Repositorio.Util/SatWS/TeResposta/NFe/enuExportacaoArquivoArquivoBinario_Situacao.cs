namespace Repositorio.Util.SatWS.TeResposta.NFe
{
    /// <summary>
    /// Situação do arquivo de uma exportação (exportacaoarquivo_arquivobinario.situacao).
    /// </summary>
    public enum enuExportacaoArquivoArquivoBinario_Situacao
    {
        Aguardando = 1,
        AguardandoRetentativa = 3,
        AguardandoRetentativa_ArqXML_Exportado = 4
    }
}
