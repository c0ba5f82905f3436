using System;

namespace Repositorio.Services.Maintenance
{
    public class Pelvivio_XMLDISTRIBUICAOService
    {
        public Pelvivio_XMLDISTRIBUICAOService()
        {
        }

        public Pelvivio_XMLDISTRIBUICAOService(string pEventoWindowsLog, string pEventoWindowsFonte, System.Data.Entity.DbContext p3)
        {
        }

        public bool processarSincronizacaoArmazenamento { get; set; }
        public int TempoPadraoSincronizacaoArmazenamento { get; set; }
        public bool PDF_Salvar { get; set; }
        public int TempoPadraoProcessamento { get; set; }
        public string PDF_Caminho { get; set; }
        public string DrateVioCaminhoSistema { get; set; }
        public int PDF_PastaPorCliente_CTe { get; set; }
        public bool PDF_PastaPorEmitente { get; set; }
        public string PelvivioWebRPT_Url { get; set; }
        public bool PDF_PastaPorDocumento { get; set; }
        public bool PDF_PastaPorCliente { get; set; }
        public int QuantidadeLimiteThreadPDF { get; set; }
        public bool processarSACFilaDownload { get; set; }
        public int TempoPadraoSACFilaDownload { get; set; }
        public string EDIWS_RaizUrl { get; set; }
        public bool XMLDistribuicao_Salvar { get; set; }
        public bool FTP_Enviar { get; set; }
        public string XMLDistribuicao_Caminho { get; set; }
        public string FTP_Endereco { get; set; }
        public int FTP_XMLPORARQUIVOCOMPACTADO { get; set; }
        public int XMLDistribuicao_PastaPorCliente_CTe { get; set; }
        public bool XMLDistribuicao_PastaPorEmitente { get; set; }
        public bool XMLDistribuicao_PastaPorDocumento { get; set; }
        public bool XMLDistribuicao_PastaPorCliente { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }
        public int CodigoServico { get; set; }
        public string FTP_IncluirDiretorioBase { get; set; }
        public int TempoCompactacaoArquivo { get; set; }
        public int FTP_TipoEnvio { get; set; }
        public static string TipoArquivoEnvio { get; set; }
        public string FTP_Usuario { get; set; }
        public string FTP_Senha { get; set; }
        public string FTP_Porta { get; set; }
        public string FTP_PastaDestino { get; set; }
        public bool FTP_ManterZIPPastaTemporaria { get; set; }
        public bool ExcluirItemFilaAposProcessado { get; set; }

        public void CarregarParametros(System.Data.Entity.DbContext p1)
        {
            throw new NotImplementedException();
        }
    }
}
