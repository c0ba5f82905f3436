/*
 * Exposes the INFSe operations to callers that send every identifier as text. Each method parses
 * its string arguments into numbers and builds a new Repositorio.Services.SolreZo.NFSe from the
 * ParametroSistema, EventoWindowsLog and EventoWindowsFonte values supplied by the Startup base.
 * It then forwards the call to the repository method of the same name and returns that result
 * unchanged. Nothing is kept between calls: the repository object lives for one call only, and its
 * using block disposes it before the result reaches the caller.
 */
using System;
using Services.WS.NFSe;
	
namespace SolreZo
{
    /// <summary>
    /// No member has a try/catch, so a parse failure or a repository exception propagates to
    /// whatever hosts the service. Int32.Parse throws FormatException for text such as "12a",
    /// ArgumentNullException for null, and OverflowException above 2147483647.
    /// </summary>
    public class NFSe : Startup, INFSe
    {
        /// <summary>
        /// Reimprimir, ProcessarRetornoNFSe, ExportarDANFSe, GerarDANFSe, PegarXmlEnvioPrefeitura
        /// and PegarXmlEnvioG2KA take these same seven keys. The keys are parsed left to right, so
        /// with pSerie "A" the FormatException comes after the first five parse, and pNumero is
        /// never read. Int32.Parse accepts surrounding whitespace and a sign, so " 7" becomes 7 and
        /// "-1" becomes -1 without error.
        /// </summary>
        public RetornoNFSe Enviar(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {            
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // The repository object already exists when the arguments are parsed. A bad
                // argument therefore still exits through the using block, which disposes the
                // object.
                return NFSe.Enviar(Int32.Parse(pGrupo),
                                   Int32.Parse(pEmpresa),
                                   Int32.Parse(pFilial),
                                   Int32.Parse(pUnidade),
                                   Int32.Parse(pDiferenciadorNumero),
                                   Int32.Parse(pSerie),
                                   Int32.Parse(pNumero));
            }
        }

        /// <summary>
        /// The identifier is parsed as Int64, unlike the Int32 keys elsewhere in this class. A
        /// value such as "3000000000" is accepted here, although Int32.Parse would overflow on it.
        /// </summary>
        public RetornoNFSe ImportarXMLNFSeTerceiroMigrate(String pID)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.ImportarXMLNFSeTerceiroMigrate(Int64.Parse(pID));
            }
        }

        /// <summary>
        /// pMotivo is the only argument passed through as text, so null or empty values reach the
        /// repository unchecked here. pCodigoUsuario, which comes after it, is still parsed, so a
        /// non-numeric user code fails the whole call.
        /// </summary>
        public RetornoNFSe Cancelar(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero, String pMotivo, String pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.Cancelar(Int32.Parse(pGrupo), 
                                     Int32.Parse(pEmpresa), 
                                     Int32.Parse(pFilial), 
                                     Int32.Parse(pUnidade), 
                                     Int32.Parse(pDiferenciadorNumero), 
                                     Int32.Parse(pSerie), 
                                     Int32.Parse(pNumero), 
                                     pMotivo, 
                                     Int32.Parse(pCodigoUsuario));
            }
        }

        public RetornoNFSe Reimprimir(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.Reimprimir(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     Int32.Parse(pUnidade),
                                     Int32.Parse(pDiferenciadorNumero),
                                     Int32.Parse(pSerie),
                                     Int32.Parse(pNumero));
            }
        }

        public RetornoNFSe ProcessarRetornoNFSe(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.ProcessarRetornoNFSe(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     Int32.Parse(pUnidade),
                                     Int32.Parse(pDiferenciadorNumero),
                                     Int32.Parse(pSerie),
                                     Int32.Parse(pNumero));
            }
        }

        /// <summary>
        /// This method takes no document keys, only the four location codes plus the user code, and
        /// it returns an array instead of a single result. Whatever array the repository yields,
        /// empty or null, comes straight back.
        /// </summary>
        public RetornoNFSe[] BuscarRetornoDiretorio(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.BuscarRetornoDiretorio(Int32.Parse(pGrupo),
                                                   Int32.Parse(pEmpresa),
                                                   Int32.Parse(pFilial),
                                                   Int32.Parse(pUnidade),
                                                   Int32.Parse(pCodigoUsuario));
            }
        }

        public RetornoNFSe ExportarDANFSe(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.ExportarDANFSe(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     Int32.Parse(pUnidade),
                                     Int32.Parse(pDiferenciadorNumero),
                                     Int32.Parse(pSerie),
                                     Int32.Parse(pNumero));
            }
        }

        /// <summary>
        /// Returns the repository's raw bytes instead of a RetornoNFSe. Unlike the other methods,
        /// no status object travels with the result.
        /// </summary>
        public Byte[] GerarDANFSe(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.GerarDANFSe(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     Int32.Parse(pUnidade),
                                     Int32.Parse(pDiferenciadorNumero),
                                     Int32.Parse(pSerie),
                                     Int32.Parse(pNumero));
            }
        }

        /// <summary>
        /// Returns the XML as a plain string. PegarXmlEnvioG2KA below takes the same seven keys and
        /// differs only in which repository method it calls.
        /// </summary>
        public String PegarXmlEnvioPrefeitura(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.PegarXmlEnvioPrefeitura(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     Int32.Parse(pUnidade),
                                     Int32.Parse(pDiferenciadorNumero),
                                     Int32.Parse(pSerie),
                                     Int32.Parse(pNumero));
            }
        }

        /// <summary>
        /// Looks up by a key string in place of pUnidade, pDiferenciadorNumero, pSerie and pNumero.
        /// pChaveRPS is passed unparsed, so its format is whatever the repository accepts.
        /// </summary>
        public String PegarXmlEnvioPrefeituraPorChaveRPS(String pGrupo, String pEmpresa, String pFilial, String pChaveRPS)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.PegarXmlEnvioPrefeituraPorChaveRPS(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     pChaveRPS);
            }
        }

        public String PegarXmlEnvioG2KA(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pDiferenciadorNumero, String pSerie, String pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe NFSe = new Repositorio.Services.SolreZo.NFSe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return NFSe.PegarXmlEnvioG2KA(Int32.Parse(pGrupo),
                                     Int32.Parse(pEmpresa),
                                     Int32.Parse(pFilial),
                                     Int32.Parse(pUnidade),
                                     Int32.Parse(pDiferenciadorNumero),
                                     Int32.Parse(pSerie),
                                     Int32.Parse(pNumero));
            }
        }
    }
}
