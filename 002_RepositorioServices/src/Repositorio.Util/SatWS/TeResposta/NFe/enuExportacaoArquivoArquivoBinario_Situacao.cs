namespace Repositorio.Util.SatWS.TeResposta.NFe
{
    public enum enuExportacaoArquivoArquivoBinario_Situacao
    {
        Aguardando = 0,
        AguardandoRetentativa = 1,
        AguardandoRetentativa_ArqXML_Exportado = 2
    }
}
